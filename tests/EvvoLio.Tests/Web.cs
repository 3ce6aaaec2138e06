using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Sites.Models;

namespace EvvoLio.Tests
{
    /// <summary>Requests to the module's controllers, in one session, on the sample site.</summary>
    public class Web
    {
        readonly HttpSessionStateContainer session;

        public Web()
        {
            Host.Start();
            session = new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
        }

        /// <summary>The controller, in a request whose query string is query.</summary>
        public T Request<T>(T controller, string query = "") where T : Controller
        {
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", query), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            HttpContext.Current = context;
            Site.Current = new Site("base").AsActual();
            Repository.Current = new Repository("base");
            var route = new RouteData();
            route.Values["controller"] = typeof(T).Name.Replace("Controller", "");
            route.DataTokens["area"] = "EvvoLioModule";
            controller.ControllerContext = new ControllerContext(new HttpContextWrapper(context), route, controller);
            controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, Host.Routes);
            return controller;
        }
    }
}
