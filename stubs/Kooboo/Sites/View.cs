// Stand-in for Kooboo CMS 4 (Kooboo.CMS.Sites.View, .Globalization, .Extension.UI): the front page
// context, front-end HTML and URL helpers, site labels, and admin toolbar contracts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Kooboo.CMS.Sites.Models;

namespace Kooboo.CMS.Sites.View
{
    /// <summary>The page being rendered; for module actions, the request's site.</summary>
    public class Page_Context
    {
        public static Page_Context Current
        {
            get { return new Page_Context { PageRequestContext = new PageRequestContext { Site = Site.Current } }; }
        }

        public PageRequestContext PageRequestContext { get; private set; }
    }

    public class PageRequestContext
    {
        public Site Site { get; set; }
    }

    public class FrontHtmlHelper
    {
        readonly HtmlHelper html;
        public FrontHtmlHelper(HtmlHelper html) { this.html = html; }

        /// <summary>Writes a script tag for the script into the page.</summary>
        public void IncludeScript(string script)
        {
            var url = VirtualPathUtility.IsAppRelative(script) ? VirtualPathUtility.ToAbsolute(script) : script;
            html.ViewContext.Writer.Write("<script src=\"" + HttpUtility.HtmlAttributeEncode(url) + "\"></script>");
        }
    }

    public static class HtmlExtensions
    {
        public static FrontHtmlHelper FrontHtml(this HtmlHelper html)
        {
            return new FrontHtmlHelper(html);
        }
    }

    public class FrontUrlHelper
    {
        readonly UrlHelper url;
        public FrontUrlHelper(UrlHelper url) { this.url = url; }

        /// <summary>The image itself; this host leaves scaling to the browser.</summary>
        public IHtmlString ResizeImageUrl(string imagePath, int width, int height)
        {
            return new HtmlString(imagePath);
        }

        /// <summary>A file of the site's theme, served from /Themes/{site}/.</summary>
        public IHtmlString ThemeFileUrl(string relativeUrl)
        {
            var site = Site.Current == null ? "" : Site.Current.FullName;
            return new HtmlString(url.Content("~/Themes/" + site + "/" + relativeUrl.TrimStart('~', '/')));
        }
    }

    public static class UrlExtensions
    {
        public static FrontUrlHelper FrontUrl(this UrlHelper url)
        {
            return new FrontUrlHelper(url);
        }
    }
}

namespace Kooboo.CMS.Sites.Globalization
{
    /// <summary>Site labels are shown as written.</summary>
    public static class SiteLabel
    {
        public static IHtmlString Label(this string defaultValue)
        {
            return new HtmlString(HttpUtility.HtmlEncode(defaultValue));
        }

        public static IHtmlString RawLabel(this string defaultValue)
        {
            return new HtmlString(defaultValue);
        }
    }
}

namespace Kooboo.CMS.Sites.Extension.UI
{
    /// <summary>An admin action: area, controller and action with route values.</summary>
    public class MvcRoute
    {
        public string Area { get; set; }
        public string Controller { get; set; }
        public string Action { get; set; }
        public IDictionary<string, object> RouteValues { get; set; }
    }
}
