// Stand-in for Kooboo CMS 4 (Kooboo.CMS.Sites): sites, each stored as Cms_Data/Sites/{name}/setting.config
// (<Site Repository=""><CustomField Key="" Value=""/></Site>), and the current site of a request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using Kooboo.CMS.Common.Persistence.Non_Relational;
using Kooboo.CMS.Content.Models;

namespace Kooboo.CMS.Sites.Models
{
    public class Site : IPersistable
    {
        const string CurrentKey = "Kooboo.Site.Current";
        [ThreadStatic] static Site threadCurrent;

        public Site(string name)
        {
            FullName = name;
            CustomFields = new Dictionary<string, string>();
        }

        public string FullName { get; private set; }
        /// <summary>Sites here have no parents, so the name is the full name.</summary>
        public string Name { get { return FullName; } }
        public string Repository { get; set; }
        public Dictionary<string, string> CustomFields { get; private set; }

        /// <summary>The site of the current request (or thread, outside a request).</summary>
        public static Site Current
        {
            get { return HttpContext.Current != null ? HttpContext.Current.Items[CurrentKey] as Site : threadCurrent; }
            set
            {
                if (HttpContext.Current != null) HttpContext.Current.Items[CurrentKey] = value;
                else threadCurrent = value;
            }
        }

        public static string GetSettingFile(string name)
        {
            return Path.Combine(Kooboo.Settings.DataDirectory, "Sites", name, "setting.config");
        }

        public Site AsActual()
        {
            var file = GetSettingFile(FullName);
            if (!File.Exists(file)) return null;
            var root = XDocument.Load(file).Root;
            var site = new Site(FullName) { Repository = (string)root.Attribute("Repository") };
            foreach (var field in root.Elements("CustomField")) site.CustomFields[(string)field.Attribute("Key")] = (string)field.Attribute("Value");
            return site;
        }

        public override string ToString()
        {
            return FullName;
        }
    }

    public static class ModelExtensions
    {
        public static Repository GetRepository(this Site site)
        {
            if (site == null) return null;
            var repository = site.Repository ?? (site.AsActual() ?? site).Repository;
            return string.IsNullOrEmpty(repository) ? null : new Repository(repository);
        }
    }
}

namespace Kooboo.CMS.Sites.Services
{
    public static class ServiceFactory
    {
        static readonly SiteManager siteManager = new SiteManager();
        public static SiteManager SiteManager { get { return siteManager; } }
    }

    public class SiteManager
    {
        public IEnumerable<Kooboo.CMS.Sites.Models.Site> AllRootSites()
        {
            var dir = Path.Combine(Kooboo.Settings.DataDirectory, "Sites");
            if (!Directory.Exists(dir)) return new Kooboo.CMS.Sites.Models.Site[0];
            return Directory.GetDirectories(dir).Select(d => new Kooboo.CMS.Sites.Models.Site(Path.GetFileName(d)).AsActual())
                .Where(s => s != null).OrderBy(s => s.FullName).ToList();
        }
    }
}
