// Stand-in for the Elvavex platform (Elvavex.Cms.Config): site configurations stored per site as
// data-contract XML in Cms_Data/Sites/{site}/Configs/{name}.config.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Kooboo.CMS.Sites.Models;

namespace Elvavex.Cms.Config
{
    public interface IConfig
    {
        string Name { get; }
    }

    public static class XmlConfig
    {
        static readonly List<Type> knownTypes = new List<Type>();
        /// <summary>Types a stored config may contain.</summary>
        public static ICollection<Type> KnownTypes { get { return knownTypes; } }
    }

    /// <summary>
    /// The settings of one module of a site (such as a catalogue list), stored as XML in
    /// Cms_Data/Sites/{site}/Modules/{moduleKey}.config.
    /// </summary>
    public abstract class ModuleConfigBase : IConfig
    {
        static readonly List<Type> knownTypes = new List<Type>();
        /// <summary>The module config types a stored module config may be.</summary>
        public static ICollection<Type> KnownTypes { get { return knownTypes; } }

        public string Name { get; set; }
        [XmlIgnore]
        public Site Site { get; set; }

        static string file(Site site, string moduleKey)
        {
            return Path.Combine(Kooboo.Settings.DataDirectory, "Sites", site.FullName, "Modules", moduleKey + ".config");
        }

        static XmlSerializer serializer(Type type)
        {
            return new XmlSerializer(type, knownTypes.Where(t => t != type && type.IsAssignableFrom(t)).ToArray());
        }

        /// <summary>The stored config of the module, or null.</summary>
        public static T Load<T>(Site site, string moduleKey) where T : ModuleConfigBase
        {
            var path = file(site, moduleKey);
            if (!File.Exists(path)) return null;
            using (var stream = File.OpenRead(path))
            {
                var config = serializer(typeof(T)).Deserialize(stream) as T;
                if (config != null) config.Site = site;
                return config;
            }
        }

        public void Save()
        {
            var path = file(Site, Name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = File.Create(path))
                serializer(GetType()).Serialize(stream, this);
        }
    }

    [DataContract]
    public abstract class ConfigBase : IConfig
    {
        Site site;

        protected ConfigBase()
        {
        }

        protected ConfigBase(Site site, string name)
        {
            this.site = site;
            SiteName = site == null ? null : site.FullName;
            Name = name;
        }

        /// <summary>The config name, "{Type}.{moduleKey}" such as "Shop.eshop".</summary>
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string SiteName { get; set; }

        public Site Site
        {
            get { return site ?? (site = SiteName == null ? null : new Site(SiteName)); }
            set { site = value; SiteName = value == null ? null : value.FullName; }
        }

        /// <summary>The module key: the part of the name after its first '.'.</summary>
        public string ModuleKey
        {
            get { return Name == null || !Name.Contains(".") ? Name : Name.Substring(Name.IndexOf('.') + 1); }
        }

        /// <summary>Physical path of a file kept with the site's configs.</summary>
        public string GetFileName(string file)
        {
            return Path.Combine(Kooboo.Settings.DataDirectory, "Sites", SiteName ?? "", "Configs", file.TrimStart('/', '~'));
        }

        public virtual void OnSaving()
        {
        }
    }

    [DataContract]
    public class MailConfig
    {
        [DataMember]
        public string MailViewName { get; set; }
        [DataMember]
        public bool IsHtml { get; set; }
        /// <summary>The subject; {0} is the order state's title and {1} the order's number.</summary>
        [DataMember]
        public string Subject { get; set; }
    }
}
