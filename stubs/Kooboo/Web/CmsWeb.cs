// Stand-in for Kooboo CMS 4's admin (Kooboo.CMS.Web): icons, admin grid models and sources.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Kooboo.Web.Mvc;
using Kooboo.Web.Mvc.Grid2;

namespace Kooboo.CMS.Web
{
    public static class HtmlExtensions
    {
        public static IHtmlString IconImage(this HtmlHelper htmlHelper, string className, IDictionary<string, object> additionalAttributes = null)
        {
            var tag = new TagBuilder("span");
            if (additionalAttributes != null) tag.MergeAttributes(additionalAttributes);
            tag.AddCssClass("icon " + className);
            return new HtmlString(tag.ToString());
        }
    }
}

namespace Kooboo.CMS.Web.Grid2
{
    public class SortableGridColumn : IGridColumn
    {
        public string PropertyName { get; set; }
    }
}

namespace Kooboo.CMS.Web.Areas.Contents.Models.DataSources
{
    public class RepositoriesDataSource : ISelectListDataSource
    {
        public IEnumerable<SelectListItem> GetSelectListItems(RequestContext requestContext, string filter = null)
        {
            return Kooboo.CMS.Content.Services.ServiceFactory.RepositoryManager.All().Select(r => new SelectListItem { Text = r.Name, Value = r.Name });
        }
    }
}
