// Stand-in for Kooboo CMS 4 (Kooboo.Settings): where the host keeps its data and config files.
using System;
using System.Configuration;
using System.IO;
using System.Web.Hosting;

namespace Kooboo
{
    public static class Settings
    {
        static string dataDirectory;

        /// <summary>The data root (Cms_Data): appSetting "Kooboo.DataPath", else Cms_Data under the application.</summary>
        public static string DataDirectory
        {
            get
            {
                if (dataDirectory == null)
                {
                    var baseDir = HostingEnvironment.ApplicationPhysicalPath ?? AppDomain.CurrentDomain.BaseDirectory;
                    var configured = ConfigurationManager.AppSettings["Kooboo.DataPath"];
                    dataDirectory = string.IsNullOrEmpty(configured) ? Path.Combine(baseDir, "Cms_Data")
                        : Path.Combine(baseDir, configured.TrimStart('~', '/'));
                }
                return dataDirectory;
            }
            set { dataDirectory = value; }
        }

        /// <summary>Path of a host config file, such as order.xml.</summary>
        public static string GetConfigFile(string fileName)
        {
            return Path.Combine(DataDirectory, "Config", fileName);
        }
    }
}
