// Stand-in for Kooboo CMS 4's web application (the host's Global): it builds the container from
// the [Dependency] classes of the loaded assemblies, lets MVC create controllers through it, calls
// each IHttpApplicationEvents.Application_Start, and registers all areas.
using System;
using System.Collections.Generic;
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
