/*
 * Contract for a delivery option: a key, the delivery ids it serves, a partial view name and HTML
 * rendering within a view context.
 */
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Sites.Models;
using EvvoLio.Models;
using EvvoLio.Models.Contents;
using System.Web.Mvc;
using System.Web;
using Elvavex.CMS.Eshop.Services;

namespace Elvavex.CMS.Eshop.Services
{
    public interface IDeliveryService
    {
        string PartialView { get; }
        string Key { get; }
        int[] DeliveryIds { get; }
        IHtmlString RenderService(ViewContext context);
    }



}
