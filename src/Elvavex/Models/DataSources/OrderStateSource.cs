/*
 * Select-list source of the current site's order states, with the title as text and the code as
 * value.
 */
using Elvavex.Services;
using EvvoLio.Cms.Config;
using Kooboo.CMS.Sites.Models;
using Kooboo.Web.Mvc;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;

namespace Elvavex.Models.DataSources
{
    public class OrderStateSource : ISelectListDataSource
    {
        public IEnumerable<SelectListItem> GetSelectListItems(RequestContext requestContext, string filter = null)
        {
            var config = ServiceFactory.ConfigManager.Get<ShopConfig>(Site.Current);
            // The value is the same UUID string that GetOrderState matches exactly, so a selected
            // value maps back to its state.
            return config.OrderStates.Select(it => new SelectListItem()
            {
                Text = it.Title,
                Value = it.UUID.ToString()
            });
        }
    }
}
