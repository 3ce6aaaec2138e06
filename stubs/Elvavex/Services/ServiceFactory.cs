// Stand-in for the Elvavex platform (Elvavex.Services): the platform's services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Web;
using System.Web.Hosting;
using System.Xml;
using Elvavex.Cms.Config;
using Elvavex.Schemas;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;
using Kooboo.CMS.Sites.Models;

namespace Elvavex.Services
{
    public static class ServiceFactory
    {
        static ServiceFactory()
        {
            ConfigManager = new ConfigManager();
            DataRepository = new DataRepositoryService();
            SchemaVesionManager = new SchemaVersionManager();
            VirtualPathProvider = new VirtualPathService();
            ImageService = new CachedImageService();
            MembershipUserManager = new MembershipUserManager();
            ReportManager = new ReportManager();
            AuthHelper = new AuthHelper();
        }

        public static ConfigManager ConfigManager { get; private set; }
        public static DataRepositoryService DataRepository { get; private set; }
        public static SchemaVersionManager SchemaVesionManager { get; private set; }
        public static VirtualPathService VirtualPathProvider { get; private set; }
        public static CachedImageService ImageService { get; private set; }
        public static MembershipUserManager MembershipUserManager { get; private set; }
        public static ReportManager ReportManager { get; private set; }
        public static AuthHelper AuthHelper { get; private set; }
    }

    /// <summary>Printed reports: the platform's report page over a report data source.</summary>
    public class ReportManager
    {
        /// <summary>The report page of the items (UUIDs joined by ';') through the data source "{reportName}ReportDataSource".</summary>
        public string GetReportUrl(Site site, string reportName, string uuids, string format)
        {
            return "/ElvavexModule/Report/Show?siteName=" + HttpUtility.UrlEncode(site.FullName) + "&reportName=" + HttpUtility.UrlEncode(reportName)
                + "&uuids=" + HttpUtility.UrlEncode(uuids) + (string.IsNullOrEmpty(format) ? "" : "&format=" + HttpUtility.UrlEncode(format));
        }
    }

    /// <summary>The signed-in admin.</summary>
    public class AuthHelper
    {
        public string userName
        {
            get
            {
                var context = HttpContext.Current;
                return context != null && Kooboo.CMS.Web.Authorizations.AuthorizationAttribute.IsAdmin(new HttpContextWrapper(context))
                    ? System.Configuration.ConfigurationManager.AppSettings["Kooboo.AdminUser"] : "";
            }
        }
    }

    public class DataRepositoryService
    {
        /// <summary>
        /// The named repository; without a name the current one (the request's, then the current
        /// site's). Null when it does not exist and createIfNotExist is false.
        /// </summary>
        public Repository GetRepository(string repositoryName = null, bool createIfNotExist = true)
        {
            if (string.IsNullOrEmpty(repositoryName))
            {
                if (Repository.Current != null) repositoryName = Repository.Current.Name;
                else if (Site.Current != null) repositoryName = (Site.Current.Repository ?? (Site.Current.AsActual() ?? Site.Current).Repository);
            }
            if (string.IsNullOrEmpty(repositoryName)) return null;
            if (!ContentDatabase.Exists(repositoryName))
            {
                if (!createIfNotExist) return null;
                ContentDatabase.Create(repositoryName);
            }
            return new Repository(repositoryName);
        }
    }

    public class ConfigManager
    {
        // the configs' XML: each read makes its own object, so that a change to it stays its reader's until saved
        readonly Dictionary<string, string> cache = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // the objects read of each config, which a save brings up to date
        readonly Dictionary<string, List<WeakReference>> readers = new Dictionary<string, List<WeakReference>>(StringComparer.OrdinalIgnoreCase);

        static string folder(Site site)
        {
            return Path.Combine(Kooboo.Settings.DataDirectory, "Sites", site.FullName, "Configs");
        }

        static DataContractSerializer serializer(Type type)
        {
            return new DataContractSerializer(type, XmlConfig.KnownTypes.Where(t => t != type));
        }

        /// <summary>The first config of type T of the site.</summary>
        public T Get<T>(Site site) where T : ConfigBase
        {
            var dir = folder(site);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, "*.config").OrderBy(f => f).Select(f => Get<T>(site, Path.GetFileNameWithoutExtension(f), false, true)).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// The site's config named key; with matchModuleKey also the one whose module key is key
        /// ("eshop" finds "Shop.eshop"). Null when there is none.
        /// </summary>
        public T Get<T>(Site site, string key, bool matchModuleKey, bool useCache) where T : ConfigBase
        {
            if (site == null || string.IsNullOrEmpty(key)) return null;
            var dir = folder(site);
            var file = Path.Combine(dir, key + ".config");
            if (!File.Exists(file) && matchModuleKey && Directory.Exists(dir))
                file = Directory.GetFiles(dir, "*." + key + ".config").OrderBy(f => f).FirstOrDefault() ?? file;
            if (!File.Exists(file)) return null;
            var cacheKey = site.FullName + "/" + Path.GetFileNameWithoutExtension(file);
            string xml;
            lock (cache)
            {
                if (!useCache || !cache.TryGetValue(cacheKey, out xml)) cache[cacheKey] = xml = File.ReadAllText(file);
            }
            var config = read(typeof(T), xml, site);
            if (config == null) return null;
            lock (cache)
            {
                List<WeakReference> list;
                if (!readers.TryGetValue(cacheKey, out list)) readers[cacheKey] = list = new List<WeakReference>();
                list.RemoveAll(it => !it.IsAlive);
                list.Add(new WeakReference(config));
            }
            return config as T;
        }

        static ConfigBase read(Type type, string xml, Site site)
        {
            ConfigBase config;
            try
            {
                using (var reader = XmlReader.Create(new StringReader(xml)))
                    config = serializer(type).ReadObject(reader) as ConfigBase;
            }
            catch (SerializationException)
            {
                return null;
            }
            if (config != null) config.Site = site;
            return config;
        }

        /// <summary>Stores the config; its data annotations and those of its lists' items must hold, else a RuleViolationException names the fields.</summary>
        public void Save(ConfigBase config)
        {
            var issues = new List<Kooboo.CMS.Content.Models.Binder.RuleViolation>();
            Action<object, string> validate = (item, prefix) =>
            {
                var results = new List<System.ComponentModel.DataAnnotations.ValidationResult>();
                System.ComponentModel.DataAnnotations.Validator.TryValidateObject(item, new System.ComponentModel.DataAnnotations.ValidationContext(item), results, true);
                issues.AddRange(results.Select(r => new Kooboo.CMS.Content.Models.Binder.RuleViolation(prefix + r.MemberNames.FirstOrDefault(), r.ErrorMessage)));
            };
            validate(config, "");
            foreach (var property in config.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0 && typeof(System.Collections.IList).IsAssignableFrom(p.PropertyType)))
            {
                var list = (System.Collections.IList)property.GetValue(config);
                for (int i = 0; list != null && i < list.Count; i++)
                    if (list[i] != null && !(list[i] is string) && !list[i].GetType().IsPrimitive) validate(list[i], property.Name + "[" + i + "].");
            }
            if (issues.Any()) throw new Kooboo.CMS.Content.Models.Binder.RuleViolationException(issues);
            config.OnSaving();
            var dir = folder(config.Site);
            Directory.CreateDirectory(dir);
            using (var writer = XmlWriter.Create(Path.Combine(dir, config.Name + ".config"), new XmlWriterSettings { Indent = true }))
                serializer(config.GetType()).WriteObject(writer, config);
            var key = config.Site.FullName + "/" + config.Name;
            var xml = File.ReadAllText(Path.Combine(dir, config.Name + ".config"));
            List<WeakReference> objects;
            lock (cache)
            {
                cache[key] = xml;
                if (!readers.TryGetValue(key, out objects)) return;
                objects = objects.ToList();
            }
            foreach (var reader in objects.Select(it => it.Target as ConfigBase).Where(it => it != null && it != config))
            {
                var saved = read(reader.GetType(), xml, config.Site);
                if (saved != null) update(reader, saved);
            }
        }

        /// <summary>
        /// Gives target the values of source, keeping target's lists and its members that are data
        /// contracts (such as a currency that a session holds) as the same objects.
        /// </summary>
        static void update(object target, object source)
        {
            for (var type = target.GetType(); type != typeof(object); type = type.BaseType)
                foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    object now = field.GetValue(target), saved = field.GetValue(source);
                    var list = now as System.Collections.IList;
                    var savedList = saved as System.Collections.IList;
                    if (list != null && savedList != null && !list.IsFixedSize)
                    {
                        for (int i = 0; i < savedList.Count; i++)
                            if (i >= list.Count) list.Add(savedList[i]);
                            else if (isContract(list[i], savedList[i])) update(list[i], savedList[i]);
                            else list[i] = savedList[i];
                        while (list.Count > savedList.Count) list.RemoveAt(list.Count - 1);
                    }
                    else if (isContract(now, saved)) update(now, saved);
                    else field.SetValue(target, saved);
                }
        }

        static bool isContract(object now, object saved)
        {
            return now != null && saved != null && now.GetType() == saved.GetType() && now.GetType().IsDefined(typeof(DataContractAttribute), false);
        }
    }

    public class VirtualPathService
    {
        public string GetPhysicalPath(string virtualPath)
        {
            var root = HostingEnvironment.ApplicationPhysicalPath ?? AppDomain.CurrentDomain.BaseDirectory;
            return Path.Combine(root, virtualPath.TrimStart('~', '/').Replace('/', Path.DirectorySeparatorChar));
        }
    }

    /// <summary>Image URLs at a given size; this stand-in leaves scaling to the browser.</summary>
    public class CachedImageService
    {
        public string GetCachedImageUrl(string imageUrl, int width, int height)
        {
            return imageUrl;
        }
    }
}
