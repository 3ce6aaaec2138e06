/*
 * Extension that builds a Site from an order model's SiteName and returns the result of calling
 * AsActual on it.
 */
using EvvoLio.Services;
using System.Web;
using Kooboo.CMS.Sites.Models;
using Kooboo.CMS.Common.Persistence.Non_Relational;

namespace Elvavex.Helpers
{
    public static class OrderHelpers
    {
        public static Site GetSite(this EvvoLio.Models.IOrderModel model)
        {
            return new Site(model.SiteName).AsActual();
        }
    }
}
