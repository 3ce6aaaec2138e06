// Stand-in for Kooboo CMS 4: what a module's area registration calls at start: area file paths,
// the admin menu and web-resource registries, and the role manager's permissions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Hosting;
using System.Xml.Linq;
using Kooboo.CMS.Account.Models;
using Kooboo.CMS.Common.Runtime.Dependency;

namespace Kooboo.Web.Mvc
{
    public static class AreaHelpers
    {
        public static string CombineAreaFilePhysicalPath(string areaName, params string[] paths)
        {
            var root = HostingEnvironment.ApplicationPhysicalPath ?? AppDomain.CurrentDomain.BaseDirectory;
            return Path.Combine(new[] { root, "Areas", areaName }.Concat(paths).ToArray());
        }
    }
}

namespace Kooboo.Web.Mvc.Menu
{
    public class MenuItem
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string Url { get; set; }
        public bool Visible { get; set; }
        public List<MenuItem> Items { get; set; }
    }

    public static class MenuFactory
    {
        static readonly Dictionary<string, string> areaMenus = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static void RegisterAreaMenu(string templateName, string menuFileName)
        {
            lock (areaMenus) areaMenus[templateName] = menuFileName;
        }

        /// <summary>
        /// The registered areas' menus, read from their menu files: &lt;menu&gt;&lt;items&gt;&lt;item text area
        /// controller action initializer&gt; with &lt;routeValues&gt;&lt;add key value/&gt; and nested &lt;items&gt;.
        /// An item's initializer (a type with Initialize(MenuItem, ControllerContext)) may rename or hide it.
        /// </summary>
        public static List<MenuItem> GetAreaMenus(System.Web.Mvc.ControllerContext context)
        {
            var url = new System.Web.Mvc.UrlHelper(context.RequestContext);
            Func<System.Xml.Linq.XElement, string, string> attr = (e, name) => (string)e.Attribute(name);
            Func<System.Xml.Linq.XElement, string, List<MenuItem>> read = null;
            read = (parent, area) => parent.Elements("items").Elements("item").Select(e =>
            {
                var values = new System.Web.Routing.RouteValueDictionary { { "area", attr(e, "area") ?? area } };
                foreach (var add in e.Elements("routeValues").Elements("add")) values[attr(add, "key")] = attr(add, "value");
                var site = context.HttpContext.Request.QueryString["siteName"] ?? (Kooboo.CMS.Sites.Models.Site.Current == null ? null : Kooboo.CMS.Sites.Models.Site.Current.FullName);
                if (site != null) values["siteName"] = site;
                var item = new MenuItem
                {
                    Name = attr(e, "name"), Text = attr(e, "text"), Visible = true, Items = read(e, area),
                    Url = attr(e, "action") == null ? null : url.Action(attr(e, "action"), attr(e, "controller"), values)
                };
                var initializer = attr(e, "initializer") == null ? null : Activator.CreateInstance(Type.GetType(attr(e, "initializer"), true));
                if (initializer != null)
                    item = (MenuItem)initializer.GetType().GetMethod("Initialize").Invoke(initializer, new object[] { item, context });
                return item;
            }).Where(it => it.Visible).ToList();
            lock (areaMenus)
                return areaMenus.SelectMany(it => read(System.Xml.Linq.XElement.Load(it.Value), it.Key)).ToList();
        }
    }
}

namespace Kooboo.Web.Mvc.WebResourceLoader
{
    public static class ConfigurationManager
    {
        static readonly Dictionary<string, string> sections = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static void RegisterSection(string area, string configFile)
        {
            lock (sections) sections[area] = configFile;
        }
    }
}

namespace Kooboo.CMS.Account.Models
{
    public class Permission
    {
        public string AreaName { get; set; }
        public string Group { get; set; }
        public string Name { get; set; }
    }
}

namespace Kooboo.CMS.Account.Services
{
    /// <summary>The permissions modules declare; the host's admin holds all of them.</summary>
    [Dependency(typeof(RoleManager), ComponentLifeStyle.Singleton)]
    public class RoleManager
    {
        readonly List<Permission> permissions = new List<Permission>();

        public virtual void AddPermission(Permission permission)
        {
            lock (permissions)
                if (!permissions.Any(p => p.AreaName == permission.AreaName && p.Group == permission.Group && p.Name == permission.Name))
                    permissions.Add(permission);
        }

        public bool HasPermission(string areaName, string group, string name)
        {
            lock (permissions)
                return permissions.Any(p => string.Equals(p.AreaName, areaName, StringComparison.OrdinalIgnoreCase) && p.Group == group && p.Name == name);
        }
    }
}
