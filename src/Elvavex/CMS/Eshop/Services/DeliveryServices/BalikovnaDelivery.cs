using System.Web;
using System.Web.Mvc;

namespace Elvavex.CMS.Eshop.Services.DeliveryServices
{
    /// <summary>
    /// The Balíkovna partial on the order's delivery page, where the customer picks the place of delivery.
    /// </summary>
    public class BalikovnaDelivery : IDeliveryService
    {
        public string PartialView { get; set; }

        public string Key { get; set; }

        public int[] DeliveryIds { get; set; }

        public BalikovnaDelivery(string key, params int[] deliveryIds)
        {
            Key = key;
            PartialView = "Balikovna";
            DeliveryIds = deliveryIds;
        }

        public IHtmlString RenderService(ViewContext context)
        {
            return new HtmlString("");
        }
    }
}
