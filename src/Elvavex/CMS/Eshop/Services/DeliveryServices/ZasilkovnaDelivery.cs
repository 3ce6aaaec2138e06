/*
 * Delivery service entry holding a key, an API key and delivery ids. The partial view name is
 * fixed to "Zasilkovna", and RenderService returns an empty HTML string.
 */
using Elvavex.CMS.Eshop.Services;
using Elvavex.Services;
using EvvoLio.Services;
using Kooboo;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Sites.Models;
using System.Web;
using System.Web.Mvc;

namespace Elvavex.CMS.Eshop.Services.DeliveryServices
{
    public class ZasilkovnaDelivery : IDeliveryService
    {
        public string PartialView { get; set; }

        public string Key { get; set; }

        public string ApiKey { get; set; }

        public int[] DeliveryIds { get; set; }

        public ZasilkovnaDelivery(string key)
        {
            Key = key;
            PartialView = "Zasilkovna";
        }

        /// <summary>
        /// Chains to the key-only constructor so PartialView is set. When no ids are passed, params
        /// gives an empty array.
        /// </summary>
        public ZasilkovnaDelivery(string key, string apiKey, params int[] deliveryIds)
            : this(key)
        {
            Key = key;
            ApiKey = apiKey;
            DeliveryIds = deliveryIds;
        }

        public IHtmlString RenderService(ViewContext context)
        {
            return new HtmlString("");
        }
    }
}
