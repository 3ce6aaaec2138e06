using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Sites.Models;

namespace EvvoLio.Tests
{
    /// <summary>A request outside a web server, which System.Web cannot tell is local.</summary>
    class Context : HttpContextWrapper
    {
        readonly HttpRequestBase request;
        public Context(HttpContext context) : base(context) { request = new LocalRequest(context.Request); }
        public override HttpRequestBase Request { get { return request; } }

        class LocalRequest : HttpRequestWrapper
        {
            public LocalRequest(HttpRequest request) : base(request) { }
            public override bool IsLocal { get { return true; } }
        }
    }

    /// <summary>Requests to the module's controllers, in one session, on the sample site.</summary>
    public class Web
    {
        readonly HttpSessionStateContainer session;

        public Web()
        {
            Host.Start();
            session = new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
        }

        /// <summary>What the last request wrote.</summary>
        public StringWriter Output { get; private set; }

        /// <summary>The controller, in a request whose query string is query.</summary>
        public T Request<T>(T controller, string query = "") where T : Controller
        {
            Output = new StringWriter();
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", query), new HttpResponse(Output));
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            HttpContext.Current = context;
            Site.Current = new Site("base").AsActual();
            Repository.Current = new Repository("base");
            var route = new RouteData();
            route.Values["controller"] = typeof(T).Name.Replace("Controller", "");
            route.DataTokens["area"] = "EvvoLioModule";
            controller.ControllerContext = new ControllerContext(new Context(context), route, controller);
            controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, Host.Routes);
            return controller;
        }
    }
}
