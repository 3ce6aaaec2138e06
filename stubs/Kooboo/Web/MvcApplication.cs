// Stand-in for Kooboo CMS 4's web application (the host's Global): it builds the container from
// the [Dependency] classes of the loaded assemblies, lets MVC create controllers through it, calls
// each IHttpApplicationEvents.Application_Start, and registers all areas and the admin's home.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Compilation;
using System.Web.Mvc;
using Kooboo.CMS.Common;
using Kooboo.CMS.Common.Runtime;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;

namespace Kooboo.CMS.Web
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            StartEngine(BuildManager.GetReferencedAssemblies().Cast<Assembly>(), this);
            AreaRegistration.RegisterAllAreas();
            foreach (var area in System.Web.Routing.RouteTable.Routes.OfType<System.Web.Routing.Route>().Select(it => it.DataTokens == null ? null : it.DataTokens["area"] as string).Where(it => it != null).Distinct().ToList())
                System.Web.Routing.RouteTable.Routes.Insert(0, new ModuleUrlRoute(area));
            System.Web.Routing.RouteTable.Routes.MapRoute("Kooboo_Admin", "admin", new { controller = "Admin", action = "Index" }, new[] { "Kooboo.CMS.Web.Controllers" });
            var sample = System.Configuration.ConfigurationManager.AppSettings["Kooboo.SampleData"];
            if (!string.IsNullOrEmpty(sample) && !Directory.Exists(Path.Combine(Settings.DataDirectory, "Sites")))
                ImportSampleData(Server.MapPath("~/" + sample.TrimStart('~', '/')));
        }

        /// <summary>
        /// Fills an empty data folder from a sample: its files are copied, except Contents/{repository}/,
        /// whose folders.json ([{FullName, SchemaName}]), categories.json ([{UUID, CategoryFolder,
        /// CategoryUUID}]) and {Schema}.json (arrays of content items) are stored into the repository.
        /// </summary>
        public static void ImportSampleData(string sampleDirectory)
        {
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            foreach (var file in Directory.GetFiles(sampleDirectory, "*", SearchOption.AllDirectories))
            {
                var relative = file.Substring(sampleDirectory.Length).TrimStart(Path.DirectorySeparatorChar);
                if (relative.StartsWith("Contents" + Path.DirectorySeparatorChar)) continue;
                var target = Path.Combine(Settings.DataDirectory, relative);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
            var contents = Path.Combine(sampleDirectory, "Contents");
            if (!Directory.Exists(contents)) return;
            foreach (var dir in Directory.GetDirectories(contents))
            {
                var repository = Kooboo.CMS.Content.Services.ServiceFactory.RepositoryManager.Create(Path.GetFileName(dir));
                Func<string, List<Dictionary<string, object>>> read = name => serializer.Deserialize<List<Dictionary<string, object>>>(File.ReadAllText(Path.Combine(dir, name)));
                if (File.Exists(Path.Combine(dir, "folders.json")))
                    foreach (var folder in read("folders.json"))
                        new TextFolder(repository, (string)folder["FullName"]) { SchemaName = (string)folder["SchemaName"] }.Save();
                foreach (var file in Directory.GetFiles(dir, "*.json").Where(f => !new[] { "folders.json", "categories.json" }.Contains(Path.GetFileName(f))))
                    foreach (var item in read(Path.GetFileName(file)))
                    {
                        var content = new TextContent(repository.Name, Path.GetFileNameWithoutExtension(file), null);
                        foreach (var field in item) content[field.Key] = field.Value;
                        SqlTextContentProvider.Save(content);
                    }
                if (File.Exists(Path.Combine(dir, "categories.json")))
                    foreach (var link in read("categories.json"))
                        SqlTextContentProvider.AddCategory(repository.Name, (string)link["UUID"], (string)link["CategoryFolder"], (string)link["CategoryUUID"]);
            }
        }

        /// <summary>Builds the container and runs the modules' start events.</summary>
        public static IEngine StartEngine(IEnumerable<Assembly> assemblies, object sender)
        {
            var engine = EngineContext.Initialize(assemblies);
            DependencyResolver.SetResolver(new ContainerDependencyResolver(engine.ContainerManager));
            ContentDatabase.RepositoryOpened += repository =>
            {
                var performance = engine.Resolve<Kooboo.CMS.Content.Services.PerformanceService>();
                if (performance != null) performance.InitRepository(new Repository(repository));
            };
            foreach (var events in engine.ResolveAll<IHttpApplicationEvents>())
                events.Application_Start(sender, EventArgs.Empty);
            return engine;
        }

        /// <summary>The request's site and repository: the "siteName" and "repositoryName" values, else the default site.</summary>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            var request = HttpContext.Current.Request;
            var siteName = request.QueryString["siteName"] ?? request.Unvalidated.Form["siteName"] ?? System.Configuration.ConfigurationManager.AppSettings["Kooboo.DefaultSite"];
            var site = string.IsNullOrEmpty(siteName) ? null : new Kooboo.CMS.Sites.Models.Site(siteName).AsActual();
            Kooboo.CMS.Sites.Models.Site.Current = site;
            var repositoryName = request.QueryString["repositoryName"] ?? request.Unvalidated.Form["repositoryName"] ?? (site == null ? null : site.Repository);
            if (!string.IsNullOrEmpty(repositoryName) && ContentDatabase.Exists(repositoryName))
                Repository.Current = new Repository(repositoryName);
        }
    }

    /// <summary>
    /// From a page of the area, a URL whose values name a module (moduleName) goes to that
    /// module's area, by the module's own routes.
    /// </summary>
    public class ModuleUrlRoute : System.Web.Routing.RouteBase, IRouteWithArea
    {
        public ModuleUrlRoute(string area)
        {
            Area = area;
        }

        public string Area { get; private set; }

        public override System.Web.Routing.RouteData GetRouteData(HttpContextBase httpContext)
        {
            return null;
        }

        public override System.Web.Routing.VirtualPathData GetVirtualPath(System.Web.Routing.RequestContext requestContext, System.Web.Routing.RouteValueDictionary values)
        {
            object module;
            if (!values.TryGetValue("moduleName", out module) || module == null) return null;
            var moduleValues = new System.Web.Routing.RouteValueDictionary(values);
            moduleValues.Remove("moduleName");
            moduleValues.Remove("area");
            return System.Web.Routing.RouteTable.Routes.OfType<System.Web.Routing.Route>()
                .Where(it => it.DataTokens != null && string.Equals(it.DataTokens["area"] as string, module.ToString(), StringComparison.OrdinalIgnoreCase))
                .Select(it => it.GetVirtualPath(requestContext, moduleValues)).FirstOrDefault(it => it != null);
        }
    }

    /// <summary>MVC's services from the container; null for what the container cannot make.</summary>
    public class ContainerDependencyResolver : IDependencyResolver
    {
        readonly IContainerManager container;

        public ContainerDependencyResolver(IContainerManager container)
        {
            this.container = container;
        }

        public object GetService(Type serviceType)
        {
            try { return container.Resolve(serviceType); }
            catch (InvalidOperationException) { return null; }
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return Enumerable.Empty<object>();
        }
    }
}
