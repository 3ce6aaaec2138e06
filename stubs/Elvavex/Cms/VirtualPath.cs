// Stand-in for the Elvavex platform (Elvavex.Cms.VirtualPath): a module's files and precompiled views.
// At start, each registered IVirtualPathResource's zip (an embedded resource of its assembly,
// with paths from the application root) is extracted into the application, and its precompiled
// views ([PageVirtualPath] classes) are served by a view engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.WebPages;
using Kooboo.CMS.Common;
using Kooboo.CMS.Common.Runtime;
using Kooboo.CMS.Common.Runtime.Dependency;

namespace Elvavex.Cms.VirtualPath
{
    public enum ResourceSourceType
    {
        ZipFile
    }

    public enum ResourceStreamType
    {
        /// <summary>Read from the assembly's manifest when the files are extracted.</summary>
        Deferred
    }

    public class ResourceSource
    {
        public ResourceSourceType SourceType { get; set; }
        /// <summary>The manifest resource name.</summary>
        public string Data { get; set; }
        public ResourceStreamType StreamType { get; set; }
    }

    public interface IVirtualPathResource
    {
        string Version { get; }
        Assembly PrecompiledViewsAssembly { get; }
        IEnumerable<string> GetDirectoriesToCreate();
        IEnumerable<ResourceSource> GetResourceSources();
    }

    [Dependency(typeof(IHttpApplicationEvents), ComponentLifeStyle.Singleton, Key = "ElvavexVirtualPathEvents", Order = 100)]
    public class VirtualPathApplicationEvents : HttpApplicationEvents
    {
        public override void Application_Start(object sender, EventArgs e)
        {
            base.Application_Start(sender, e);
            var resources = EngineContext.Current.ResolveAll<IVirtualPathResource>().ToList();
            var root = Elvavex.Services.ServiceFactory.VirtualPathProvider.GetPhysicalPath("~/");
            foreach (var resource in resources)
                Extract(resource, root);
            ViewEngines.Engines.Insert(0, new PrecompiledViewEngine(resources.Select(r => r.PrecompiledViewsAssembly).Distinct()));
            ModelMetadataProviders.Current = new Elvavex.Models.Metadata.ElvavexModelMetadataProvider();
        }

        public static void Extract(IVirtualPathResource resource, string root)
        {
            foreach (var dir in resource.GetDirectoriesToCreate())
                Directory.CreateDirectory(Path.Combine(root, dir.TrimStart('~', '/')));
            foreach (var source in resource.GetResourceSources().Where(s => s.SourceType == ResourceSourceType.ZipFile))
            {
                using (var stream = resource.PrecompiledViewsAssembly.GetManifestResourceStream(source.Data))
                {
                    if (stream == null) throw new FileNotFoundException("Resource '" + source.Data + "' is not embedded in " + resource.PrecompiledViewsAssembly.GetName().Name);
                    using (var zip = new ZipArchive(stream, ZipArchiveMode.Read))
                        foreach (var entry in zip.Entries.Where(it => it.Name != ""))
                        {
                            var target = Path.Combine(root, entry.FullName.Replace('/', Path.DirectorySeparatorChar));
                            Directory.CreateDirectory(Path.GetDirectoryName(target));
                            entry.ExtractToFile(target, true);
                        }
                }
            }
        }
    }

    /// <summary>Finds views among the precompiled view classes by their PageVirtualPath, then as files.</summary>
    public class PrecompiledViewEngine : RazorViewEngine
    {
        readonly Dictionary<string, Type> views = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        /// <summary>When two classes claim one path, the one in the namespace named like its assembly (the module's own) serves.</summary>
        public PrecompiledViewEngine(IEnumerable<Assembly> assemblies)
        {
            foreach (var type in assemblies.SelectMany(a => a.GetTypes()).Where(t => typeof(WebViewPage).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var attr = (PageVirtualPathAttribute)type.GetCustomAttributes(typeof(PageVirtualPathAttribute), false).FirstOrDefault();
                if (attr == null) continue;
                Type claimed;
                if (views.TryGetValue(attr.VirtualPath, out claimed) && claimed.Namespace.StartsWith(claimed.Assembly.GetName().Name + ".")) continue;
                views[attr.VirtualPath] = type;
            }
        }

        public Type GetViewType(string virtualPath)
        {
            Type type;
            return views.TryGetValue(virtualPath, out type) ? type : null;
        }

        protected override bool FileExists(ControllerContext controllerContext, string virtualPath)
        {
            return views.ContainsKey(virtualPath) || (System.Web.Hosting.HostingEnvironment.IsHosted && base.FileExists(controllerContext, virtualPath));
        }

        protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath)
        {
            var type = GetViewType(viewPath);
            return type != null ? new PrecompiledView(viewPath, type) : base.CreateView(controllerContext, viewPath, masterPath);
        }

        protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath)
        {
            var type = GetViewType(partialPath);
            return type != null ? new PrecompiledView(partialPath, type) : base.CreatePartialView(controllerContext, partialPath);
        }
    }

    public class PrecompiledView : IView
    {
        readonly string virtualPath;
        readonly Type type;

        public PrecompiledView(string virtualPath, Type type)
        {
            this.virtualPath = virtualPath;
            this.type = type;
        }

        public void Render(ViewContext viewContext, TextWriter writer)
        {
            var page = (WebViewPage)Activator.CreateInstance(type);
            page.VirtualPath = virtualPath;
            page.ViewContext = viewContext;
            page.ViewData = viewContext.ViewData;
            page.InitHelpers();
            page.ExecutePageHierarchy(new WebPageContext(viewContext.HttpContext, null, null), writer, null);
        }
    }
}
