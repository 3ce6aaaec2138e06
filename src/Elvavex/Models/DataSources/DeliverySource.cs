/*
 * Select-list source listing the current site's configured deliveries, with the title as text and
 * the numeric id as value.
 */
using EvvoLio.Cms.Config;
using EvvoLio.Services;
using Kooboo.CMS.Sites.Models;
using Kooboo.Web.Mvc;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;

namespace Elvavex.Models.DataSources
{
    public class DeliverySource : ISelectListDataSource
    {
        public IEnumerable<SelectListItem> GetSelectListItems(RequestContext requestContext, string filter = null)
        {
            var config = Elvavex.Services.ServiceFactory.ConfigManager.Get<ShopConfig>(Site.Current);
            // Items come in dictionary enumeration order rather than by DeliveryDefinition.Order,
            // and deliveries whose Allowed is false are included.
            return config.deliveries.Select(it => new SelectListItem()
            {
                Text = it.Value.Title,
                Value = it.Value.Id.ToString()
            });
        }
    }
}
