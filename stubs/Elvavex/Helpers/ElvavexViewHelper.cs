// Stand-in for the Elvavex platform (Elvavex.Helpers.ElvavexViewHelper): helpers for views.
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Elvavex.Cms.Config.Modules;
using Kooboo.CMS.Sites.Models;
using Kooboo.Web.Mvc.Paging;

namespace Elvavex.Helpers
{
    public static class ElvavexViewHelper
    {
        /// <summary>A request value (route, query or form) of the view's request.</summary>
        public static T GetParam<T>(HtmlHelper html, string name)
        {
            var context = html.ViewContext.RequestContext;
            object value;
            if (!context.RouteData.Values.TryGetValue(name, out value)) value = context.HttpContext.Request[name];
            return value.ChangeTypeWithoutError<T>();
        }

        /// <summary>The label of a field of an editor group (labels are shown as named).</summary>
        public static IHtmlString GetEditorLabel(this HtmlHelper html, string group, string field)
        {
            return new HtmlString(HttpUtility.HtmlEncode(field));
        }

        public static string IconImageClass(IconImagePredefined icon)
        {
            return "icon-" + icon.ToString().ToLowerInvariant();
        }

        /// <summary>The URL of the image at the given size (mode: how it is fitted).</summary>
        public static string GetCachedImageUrl(string url, int width, int height, string mode = null)
        {
            return Elvavex.Services.ServiceFactory.ImageService.GetCachedImageUrl(url, width, height);
        }

        public static IHtmlString GetCachedImage(UrlHelper url, string image, int width, int height)
        {
            return new HtmlString(GetCachedImageUrl(image, width, height));
        }

        public static IHtmlString GetCachedImage(this HtmlHelper html, string image, int width, int height)
        {
            return new HtmlString(GetCachedImageUrl(image, width, height));
        }

        /// <summary>The first of the view names that a view engine finds (partial views when partial), else the last name given.</summary>
        public static string GetViewPath(ControllerContext controllerContext, Site site, bool partial, params string[] viewNames)
        {
            var names = viewNames.Where(it => !string.IsNullOrEmpty(it)).ToList();
            foreach (var name in names)
            {
                var found = partial ? ViewEngines.Engines.FindPartialView(controllerContext, name) : ViewEngines.Engines.FindView(controllerContext, name, null);
                if (found.View != null) return name;
            }
            return names.LastOrDefault();
        }

        public static string GetViewPath(ControllerContext controllerContext, Site site = null, params string[] viewNames)
        {
            return GetViewPath(controllerContext, site, false, viewNames);
        }

        public static string GetViewPath(HtmlHelper html, string viewName)
        {
            return GetViewPath(html.ViewContext, Site.Current, true, viewName);
        }

        /// <summary>Marks a module's markup for the admin's in-page editing; this host has none, so it is empty.</summary>
        public static IHtmlString EditConfig(object model)
        {
            return new HtmlString("");
        }

        public static IHtmlString EditConfig(this HtmlHelper html, object model)
        {
            return EditConfig(model);
        }

        /// <summary>Marks an item's markup for the admin's in-page editing; this host has none, so it is empty.</summary>
        public static IHtmlString Edit(object item)
        {
            return new HtmlString("");
        }

        public static IHtmlString Edit(this HtmlHelper html, object item)
        {
            return Edit(item);
        }

        /// <summary>The target attribute of an admin page's back link; this host's admin has no frames, so it is empty.</summary>
        public static IHtmlString BackTarget(this HtmlHelper html)
        {
            return new HtmlString("");
        }

        /// <summary>Links to the pages of the list, by the config's page parameter.</summary>
        public static IHtmlString CreatePages<T>(this HtmlHelper html, ListWithDetailConfigBase config, PagedList<T> items)
        {
            var request = html.ViewContext.HttpContext.Request;
            var name = config.PageParamName ?? "page";
            var sb = new StringBuilder("<ul class=\"pages\">");
            for (int page = 1; page <= items.TotalPageCount; page++)
            {
                var query = HttpUtility.ParseQueryString(request.QueryString.ToString());
                query[name] = page.ToString();
                sb.AppendFormat(page == items.CurrentPageIndex ? "<li class=\"active\"><span>{1}</span></li>" : "<li><a href=\"{0}\">{1}</a></li>",
                    HttpUtility.HtmlAttributeEncode(request.Path + "?" + query), page);
            }
            return new HtmlString(sb.Append("</ul>").ToString());
        }
    }
}
