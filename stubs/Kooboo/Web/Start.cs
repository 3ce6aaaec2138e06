// Stand-in for Kooboo CMS 4: what a module's area registration calls at start: area file paths,
// the admin menu and web-resource registries, and the role manager's permissions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Hosting;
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

        /// <summary>The menu file registered for each area.</summary>
        public static IDictionary<string, string> AreaMenus { get { return areaMenus; } }

        public static void RegisterAreaMenu(string templateName, string menuFileName)
        {
            lock (areaMenus) areaMenus[templateName] = menuFileName;
        }
    }
}

namespace Kooboo.Web.Mvc.WebResourceLoader
{
    public static class ConfigurationManager
    {
        static readonly Dictionary<string, string> sections = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The web-resource file registered for each area.</summary>
        public static IDictionary<string, string> Sections { get { return sections; } }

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
