// Stand-in for the host serving the sample site's pages, compiled with the site: each page is a
// view of ~/Views/Pages/ that shows the modules' views in it (Html.Action), at the addresses the
// module's views link to. As the host does, a module on a page that answers with a redirect (such
// as the checkout's form post) redirects the page.
using System;
using System.IO;
using System.Web.Mvc;
using System.Web.Routing;
using Kooboo.CMS.Common;
using Kooboo.CMS.Common.Runtime.Dependency;

[Dependency(typeof(IHttpApplicationEvents), ComponentLifeStyle.Singleton, Key = "SamplePages", Order = 300)]
public class SamplePages : HttpApplicationEvents
{
    public const string RedirectKey = "SamplePages.Redirect";

    public override void Application_Start(object sender, EventArgs e)
    {
        base.Application_Start(sender, e);
        GlobalFilters.Filters.Add(new ModuleRedirect());
        var pages = new[] { new[] { "", "Home" }, new[] { "produkt/{userKey}", "Product" }, new[] { "nakupni-kosik", "Basket" }, new[] { "objednavka", "Order" }, new[] { "objednavka-dokoncena", "OrderDone" } };
        foreach (var page in pages)
            RouteTable.Routes.MapRoute("SamplePage_" + page[1], page[0], new { controller = "SamplePage", action = "Show", sitePage = page[1] });
    }

    /// <summary>Keeps a module's redirect on a page for the page.</summary>
    class ModuleRedirect : IResultFilter
    {
        public void OnResultExecuting(ResultExecutingContext filterContext)
        {
            var redirect = filterContext.Result as RedirectResult;
            if (!filterContext.IsChildAction || redirect == null) return;
            filterContext.HttpContext.Items[RedirectKey] = redirect.Url;
            filterContext.Cancel = true;
        }

        public void OnResultExecuted(ResultExecutedContext filterContext)
        {
        }
    }
}

public class SamplePageController : Controller
{
    /// <summary>The page's view, or the redirect that a module on it answered with.</summary>
    public ActionResult Show(string sitePage)
    {
        var view = ViewEngines.Engines.FindView(ControllerContext, "~/Views/Pages/" + sitePage + ".cshtml", null).View;
        using (var writer = new StringWriter())
        {
            view.Render(new ViewContext(ControllerContext, view, ViewData, TempData, writer), writer);
            var redirect = HttpContext.Items[SamplePages.RedirectKey] as string;
            return redirect != null ? (ActionResult)Redirect(redirect) : Content(writer.ToString(), "text/html");
        }
    }
}
