/*
 * Resolves the module's route for a course URL with a minimal fake request, checks its controller,
 * action and area, and finds the controller type through the route's Namespaces token. It then
 * gets that controller from the dependency resolver, points the course service at a rates file
 * written locally, and checks the converted amount.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using EvvoLio.Controllers;
using Xunit;

namespace EvvoLio.Tests
{
    public class StartTests
    {
        /// <summary>
        /// GetRouteData reads only the app-relative path and PathInfo, so these two are the only
        /// overrides; other HttpRequestBase members throw NotImplementedException.
        /// </summary>
        class Request : HttpRequestBase
        {
            readonly string path;
            public Request(string path) { this.path = path; }
            public override string AppRelativeCurrentExecutionFilePath { get { return path; } }
            public override string PathInfo { get { return ""; } }
        }

        /// <summary>
        /// Inside this class this nested Context hides the namespace-level Context, so the test
        /// gets this path-only fake.
        /// </summary>
        class Context : HttpContextBase
        {
            readonly HttpRequestBase request;
            public Context(string path) { request = new Request(path); }
            public override HttpRequestBase Request { get { return request; } }
        }

        [Fact]
        public void ModuleRouteReachesCourseControllerAndItAnswers()
        {
            Host.Start();
            var route = Host.Routes.GetRouteData(new Context("~/EvvoLioModule/Course/GetCourse"));
            Assert.Equal("Course", route.Values["controller"]);
            Assert.Equal("GetCourse", route.Values["action"]);
            Assert.Equal("EvvoLioModule", route.DataTokens["area"]);
            var namespaces = (string[])route.DataTokens["Namespaces"];
            // Each namespace is joined with "CourseController", and Single fails unless exactly
            // one namespace yields a type.
            var type = namespaces.Select(ns => typeof(ModuleAreaRegistration).Assembly.GetType(ns + "." + route.Values["controller"] + "Controller")).Single(t => t != null);

            var controller = (CourseController)DependencyResolver.Current.GetService(type);
            var rates = Path.Combine(Host.DataDirectory, "rates.txt");
            // One EUR row with amount 1 and rate 24,500, so EUR to CZK should give 24.5; the file
            // is overwritten on each run.
            File.WriteAllText(rates, "18.12.2026 #245\nzemě|měna|množství|kód|kurz\nEMU|euro|1|EUR|24,500\n");
            EvvoLio.Services.ServiceFactory.CourseService.RatesUrl = new Uri(rates).AbsoluteUri;

            var result = (ContentResult)controller.GetCourse("EUR", "CZK");
            // Parsed with the current culture, so the content must use that culture's decimal
            // format.
            Assert.Equal(24.5M, decimal.Parse(result.Content, System.Globalization.CultureInfo.CurrentCulture));
        }
    }
}
