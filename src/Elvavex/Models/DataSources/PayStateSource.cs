/*
 * Supplies a select list with one item for each PayStateEnum member, whose text is the member name
 * and whose value is the member's integer value.
 */
using EvvoLio;
using EvvoLio.Cms.Config;
using Kooboo.CMS.Sites.Models;
using Kooboo.Web.Mvc;
using Elvavex.Services;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;

namespace Elvavex.Models.DataSources
{
    public class PayStateSource : ISelectListDataSource
    {
        public PayStateSource()
        {
        }
        public IEnumerable<SelectListItem> GetSelectListItems(RequestContext requestContext, string filter = null)
        {
            var config = ServiceFactory.ConfigManager.Get<ShopConfig>(Site.Current, "eshop", true, true);
            // Underscores in the name become spaces, so a member named A_B would show as "A B",
            // with its number as a string.
            return System.Enum.GetValues(typeof(EvvoLio.Models.Contents.Order.PayStateEnum)).Cast<EvvoLio.Models.Contents.Order.PayStateEnum>().Select(it => new SelectListItem() { Text = it.ToString().Replace('_', ' '), Value = ((int)it).ToString() });
        }
    }
}
