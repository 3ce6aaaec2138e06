/*
 * Builds real System.Web request contexts outside a web server so the module's controllers can be
 * called directly in tests. Web.Request creates a fresh HttpContext for each call, attaches the
 * one session Web owns, and sets HttpContext.Current, Site.Current and Repository.Current to the
 * "base" sample. It then gives the controller a route, a ControllerContext wrapped in Context, and
 * a UrlHelper over Host.Routes. Context makes the request local and can substitute the uploaded
 * files, which Uploads builds in memory from name and text pairs. Request must be called again
 * before each action, since it replaces these globals.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
        /// <summary>
        /// With files left null, the real request's Files are used.
        /// </summary>
        public Context(HttpContext context, HttpFileCollectionBase files = null) : base(context) { request = new LocalRequest(context.Request, files); }
        public override HttpRequestBase Request { get { return request; } }

        class LocalRequest : HttpRequestWrapper
        {
            readonly HttpFileCollectionBase files;
            public LocalRequest(HttpRequest request, HttpFileCollectionBase files) : base(request) { this.files = files; }
            public override bool IsLocal { get { return true; } }
            public override HttpFileCollectionBase Files { get { return files ?? base.Files; } }
        }
    }

    /// <summary>Files uploaded with a request.</summary>
    public class Uploads : HttpFileCollectionBase
    {
        readonly List<HttpPostedFileBase> files = new List<HttpPostedFileBase>();

        /// <summary>
        /// Arguments alternate name and text, so ("a.csv", "x", "b.csv", "y") gives two files; an
        /// odd count makes the last i + 1 go out of range.
        /// </summary>
        public Uploads(params string[] namesAndTexts)
        {
            for (int i = 0; i < namesAndTexts.Length; i += 2) files.Add(new Upload(namesAndTexts[i], namesAndTexts[i + 1]));
        }

        public override int Count { get { return files.Count; } }
        public override HttpPostedFileBase this[int index] { get { return files[index]; } }
        /// <summary>
        /// Each file reports the key "files", yet Get(string) returns null, so files can only be
        /// reached by index.
        /// </summary>
        public override string[] AllKeys { get { return files.Select(it => "files").ToArray(); } }
        public override HttpPostedFileBase Get(int index) { return files[index]; }
        public override HttpPostedFileBase Get(string name) { return null; }

        class Upload : HttpPostedFileBase
        {
            readonly string name;
            readonly MemoryStream stream;
            public Upload(string name, string text) { this.name = name; stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(text)); }
            public override string FileName { get { return name; } }
            /// <summary>
            /// The length is in UTF-8 bytes, so "č" counts as 2.
            /// </summary>
            public override int ContentLength { get { return (int)stream.Length; } }
            public override Stream InputStream { get { return stream; } }
        }
    }

    /// <summary>Requests to the module's controllers, in one session, on the sample site.</summary>
    public class Web
    {
        readonly HttpSessionStateContainer session;

        public Web()
        {
            Host.Start();
            // Session id "test", a 20-minute timeout, a new, writable, cookie-based InProc session
            // that lasts as long as this Web.
            session = new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
        }

        /// <summary>What the last request wrote.</summary>
        public StringWriter Output { get; private set; }

        /// <summary>The controller, in a request whose query string is query.</summary>
        public T Request<T>(T controller, string query = "", HttpFileCollectionBase files = null) where T : Controller
        {
            // Replaced per request, so Output only ever holds what the last request wrote.
            Output = new StringWriter();
            var context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", query), new HttpResponse(Output));
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            // Code that reads HttpContext.Current, rather than the controller's context, sees this
            // request and session.
            HttpContext.Current = context;
            Site.Current = new Site("base").AsActual();
            Repository.Current = new Repository("base");
            var route = new RouteData();
            // CatalogController becomes "Catalog"; Replace removes every occurrence of
            // "Controller" in the name.
            route.Values["controller"] = typeof(T).Name.Replace("Controller", "");
            route.DataTokens["area"] = "EvvoLioModule";
            controller.ControllerContext = new ControllerContext(new Context(context, files), route, controller);
            // Built over Host.Routes, so generated URLs follow the module's registered routes.
            controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, Host.Routes);
            return controller;
        }
    }
}
