// Stand-in for Kooboo CMS 4's admin: content grid models, top toolbar providers and the admin
// menu's item initializers, and the admin's home page.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Kooboo.CMS.Common.Runtime;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Sites.Extension.UI;
using Kooboo.Web.Mvc.Menu;
using Kooboo.Web.Mvc.Paging;

namespace Kooboo.CMS.Web.Areas.Contents.Models
{
    /// <summary>An admin grid over a content folder: its query, page and sort.</summary>
    public class TextContentGrid
    {
        public TextContentGrid()
        {
            PageIndex = 1;
            PageSize = 50;
        }

        public TextFolder Folder { get; set; }
        /// <summary>The settings of the module the grid belongs to.</summary>
        public object Settings { get; set; }
        public IContentQuery<TextContent> ContentQuery { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }
}

namespace Kooboo.CMS.Sites.Extension.UI.TopToolbar
{
    public class ToolbarGroup
    {
        public string GroupName { get; set; }
        public string DisplayText { get; set; }
    }

    public class ToolbarButton
    {
        public MvcRoute CommandTarget { get; set; }
        public string CommandText { get; set; }
        public string IconClass { get; set; }
        public string ToolTip { get; set; }
        public IDictionary<string, object> HtmlAttributes { get; set; }
    }

    public class ToolbarGroupButtons
    {
        public ToolbarGroup Group { get; set; }
        public IEnumerable<ToolbarButton> Buttons { get; set; }
    }

    public interface IToolbarProvider
    {
        MvcRoute[] ApplyTo { get; }
        IEnumerable<ToolbarGroup> GetGroups(RequestContext requestContext);
        IEnumerable<ToolbarButton> GetButtons(RequestContext requestContext);
    }

    public static class ToolbarButtons
    {
        static bool matches(MvcRoute route, RequestContext context)
        {
            var values = context.RouteData;
            Func<string, string, bool> same = (a, b) => string.Equals(a ?? "", b ?? "", StringComparison.OrdinalIgnoreCase);
            return same(route.Area, values.DataTokens["area"] as string) && same(route.Controller, values.GetRequiredString("controller")) && same(route.Action, values.GetRequiredString("action"));
        }

        /// <summary>The buttons of the providers that apply to the request's area, controller and action.</summary>
        public static IEnumerable<ToolbarGroupButtons> GetToolbarButtons(RequestContext requestContext)
        {
            return EngineContext.Current.ResolveAll<IToolbarProvider>().Where(p => p.ApplyTo.Any(r => matches(r, requestContext)))
                .Select(p => new ToolbarGroupButtons { Group = p.GetGroups(requestContext).FirstOrDefault() ?? new ToolbarGroup(), Buttons = p.GetButtons(requestContext).ToList() })
                .ToList();
        }
    }
}

namespace Kooboo.CMS.Web.Authorizations
{
    /// <summary>Shows a module's admin menu item to the admin only.</summary>
    public class AuthorizeMenuItemInitializer
    {
        public virtual MenuItem Initialize(MenuItem menuItem, ControllerContext controllerContext)
        {
            menuItem.Visible = AuthorizationAttribute.IsAdmin(controllerContext.HttpContext);
            return menuItem;
        }
    }
}

namespace Kooboo.CMS.Web.Controllers
{
    /// <summary>The admin's home page ("/admin"): the areas' menus.</summary>
    [Kooboo.CMS.Web.Authorizations.Authorization]
    public class AdminController : Controller
    {
        public ActionResult Index()
        {
            return View("~/Views/Admin/Index.cshtml");
        }
    }
}

namespace Kooboo.Web.Mvc.Paging
{
    public static class PagerHelper
    {
        /// <summary>Links to the list's pages, by the request's "page" value.</summary>
        public static MvcHtmlString Pager(this HtmlHelper html, IPagedList pagedList)
        {
            var request = html.ViewContext.HttpContext.Request;
            var sb = new StringBuilder("<div class=\"pager\">");
            for (int page = 1; page <= pagedList.TotalPageCount; page++)
            {
                var query = HttpUtility.ParseQueryString(request.QueryString.ToString());
                query["page"] = page.ToString();
                sb.AppendFormat(page == pagedList.CurrentPageIndex ? "<span class=\"current\">{1}</span>" : "<a href=\"{0}\">{1}</a>", HttpUtility.HtmlAttributeEncode(request.Path + "?" + query), page);
            }
            return new MvcHtmlString(sb.Append("</div>").ToString());
        }
    }
}
