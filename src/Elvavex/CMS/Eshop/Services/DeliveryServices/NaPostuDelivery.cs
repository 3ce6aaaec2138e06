using System.Web;
using System.Web.Mvc;

namespace Elvavex.CMS.Eshop.Services.DeliveryServices
{
    /// <summary>
    /// The Na poštu partial on the order's delivery page, where the customer picks the place of delivery.
    /// </summary>
    public class NaPostuDelivery : IDeliveryService
    {
        public string PartialView { get; set; }

        public string Key { get; set; }

        public int[] DeliveryIds { get; set; }

        public NaPostuDelivery(string key, params int[] deliveryIds)
        {
            Key = key;
            PartialView = "NaPostu";
            DeliveryIds = deliveryIds;
        }

        public IHtmlString RenderService(ViewContext context)
        {
            return new HtmlString("");
        }
    }
}
