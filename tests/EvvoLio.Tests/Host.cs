using System;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using EvvoLio;
using Kooboo.CMS.Common;
using Kooboo.CMS.Common.Runtime;
using Xunit;

namespace EvvoLio.Tests
{
    /// <summary>The site's start, run once for all tests on a fresh data folder.</summary>
    public class Host
    {
        static readonly object gate = new object();
        static bool started;

        public static RouteCollection Routes { get { return RouteTable.Routes; } }
        public static string DataDirectory { get; private set; }
        public static string MailDirectory { get; private set; }

        public static void Start()
        {
            lock (gate)
            {
                if (started)
                {
                    System.Web.HttpContext.Current = null;
                    return;
                }
                // Outside a web server System.Web reads no application config: the tests' settings are set in
                new System.Web.HttpContext(new System.Web.HttpRequest("", "http://127.0.0.1/", ""), new System.Web.HttpResponse(TextWriter.Null));
                var config = System.Xml.Linq.XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
                foreach (var setting in config.Descendants("add"))
                    System.Configuration.ConfigurationManager.AppSettings.Set((string)setting.Attribute("key"), (string)setting.Attribute("value"));
                DataDirectory = Path.Combine(Path.GetTempPath(), "evvolio-tests-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(DataDirectory);
                Kooboo.Settings.DataDirectory = DataDirectory;
                Kooboo.CMS.Web.MvcApplication.StartEngine(AppDomain.CurrentDomain.GetAssemblies(), null);
                var registration = EngineContext.Current.ContainerManager.Resolve<AreaRegistrationEx>("EvvoLioAreaRegistration");
                registration.RegisterArea(new AreaRegistrationContext(registration.AreaName, Routes));
                new Elvavex.Areas.ElvavexModule.ElvavexModuleAreaRegistration().RegisterArea(new AreaRegistrationContext("ElvavexModule", Routes));
                Kooboo.CMS.Web.MvcApplication.ImportSampleData(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample"));
                // The application path that System.Web's configuration reads within a request
                AppDomain.CurrentDomain.SetData(".appVPath", "/");
                AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
                // Nor does its configuration hold the tests' mail settings: the order service reads them from its section, with the mail landing in a folder of the data folder
                var smtp = (System.Net.Configuration.SmtpSection)System.Configuration.ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                var mail = config.Descendants("smtp").Single();
                smtp.From = (string)mail.Attribute("from");
                smtp.DeliveryMethod = (System.Net.Mail.SmtpDeliveryMethod)Enum.Parse(typeof(System.Net.Mail.SmtpDeliveryMethod), (string)mail.Attribute("deliveryMethod"));
                MailDirectory = Directory.CreateDirectory(Path.Combine(DataDirectory, "mail")).FullName;
                smtp.SpecifiedPickupDirectory.PickupDirectoryLocation = MailDirectory;
                // Outside a web server only the precompiled views can be found.
                foreach (var engine in ViewEngines.Engines.Where(e => !(e is Elvavex.Cms.VirtualPath.PrecompiledViewEngine)).ToList())
                    ViewEngines.Engines.Remove(engine);
                started = true;
            }
        }
    }
}
