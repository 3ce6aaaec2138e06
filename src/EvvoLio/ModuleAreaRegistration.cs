/*
 * Sets up the EvvoLioModule MVC area. It maps a default module route and a payment callback route,
 * then loads the area's optional menu and web-resource config files if the area folder exists. It
 * then adds five "Eshop" permissions to the role manager and registers a product-variant model
 * filter. Finally it adds this assembly as a schema source and the area's I18N folder as a shared
 * localisation resource.
 */
using System;
using System.IO;
using System.Reflection;
using System.Web.Mvc;
using Elvavex.SiteModules;
using EvvoLio.Cms;
using EvvoLio.Controllers;
using Kooboo.CMS.Account.Models;
using Kooboo.CMS.Account.Services;
using Kooboo.CMS.Common;
using Kooboo.CMS.Common.Runtime;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Content.Services;
using Kooboo.CMS.Sites.View;
using Kooboo.Web.Mvc;
using Kooboo.Web.Mvc.Menu;

namespace EvvoLio
{
    /// <summary>
    /// Registered as a transient AreaRegistrationEx component under its own key, so the container
    /// builds a new instance each time one is resolved.
    /// </summary>
    [Dependency(typeof(AreaRegistrationEx), ComponentLifeStyle.Transient, Key = "EvvoLioAreaRegistration")]
    public class ModuleAreaRegistration : AreaRegistrationEx
    {
        /// <summary>
        /// Used both as the area name and as the AreaName of every permission added below. It
        /// matches the "/Areas/EvvoLioModule" segment of the I18N path.
        /// </summary>
        public const string ModuleName = "EvvoLioModule";
        public override string AreaName
        {
            get
            {
                return ModuleName;
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {

            // Omitted segments fall back to the defaults, so "EvvoLioModule" alone resolves to
            // Basket.Index. The namespace list limits where controllers for this route are looked
            // up.
            context.MapRoute(
                GetType().Namespace + "_EvvoLioModule_default",
                "EvvoLioModule/{controller}/{action}",
                new { controller = "Basket", action = "Index" }                  // Parameter defaults
                , null
                , new[] { "EvvoLio.Controllers", "Kooboo.Web.Mvc", "Kooboo.Web.Mvc.WebResourceLoader" }
            );
            // Neither key nor actionKey has a default, so both are required. For example,
            // "payment/abc/ok" reaches Shop.PaymentAction with key "abc" and actionKey "ok".
            context.MapRoute(
                GetType().Namespace + "_EvvoLioModule_payments",
                "payment/{key}/{actionKey}",
                new { controller = "Shop", action = "PaymentAction" }                  // Parameter defaults
                , null
                , new[] { "EvvoLio.Controllers" }
            );


            string filePath = AreaHelpers.CombineAreaFilePhysicalPath(this.AreaName);
            // Both config files are optional and are only looked for when the area's physical
            // folder exists. Each is loaded in its own try block, so a failure in one does not
            // block the other or the steps after it.
            if (Directory.Exists(filePath))
            {
                try
                {
                    string menuFilePath = AreaHelpers.CombineAreaFilePhysicalPath(this.AreaName, "CMSMenu.config");
                    if (File.Exists(menuFilePath))
                    {
                        MenuFactory.RegisterAreaMenu(this.AreaName, menuFilePath);
                    }
                }
                catch (Exception ex) { ex.ToString(); }

                try
                {
                    string webResourceFilePath = AreaHelpers.CombineAreaFilePhysicalPath(this.AreaName, "WebResources.config");

                    if (File.Exists(webResourceFilePath))
                    {
                        Kooboo.Web.Mvc.WebResourceLoader.ConfigurationManager.RegisterSection(this.AreaName, webResourceFilePath);
                    }
                }
                catch
                {

                }
            }


            // The role manager is resolved from the engine container at registration time rather
            // than injected.
            var rm = EngineContext.Current.Resolve<RoleManager>();

            // All five permissions share the area name and the "Eshop" group and differ only by
            // Name.
            rm.AddPermission(new Permission() { AreaName = ModuleName, Group = "Eshop", Name = "Settings" });
            rm.AddPermission(new Permission() { AreaName = ModuleName, Group = "Eshop", Name = "Parameters" });
            rm.AddPermission(new Permission() { AreaName = ModuleName, Group = "Eshop", Name = "Kategories" });
            rm.AddPermission(new Permission() { AreaName = ModuleName, Group = "Eshop", Name = "Products" });
            rm.AddPermission(new Permission() { AreaName = ModuleName, Group = "Eshop", Name = "Orders" });

            Elvavex.SiteModules.SiteModuleManager.RegisterModelFilter(ProductAsVariantFilter.FilterKey, new ProductAsVariantFilter());

            // The prefix is registered with this assembly so SchemaManager can tell its schema
            // entries apart from those of other assemblies.
            SchemaManager.SchemaAssemblies.Add(Assembly.GetAssembly(GetType()), "EvvoLio.Schemas.");
            Elvavex.SystemOverride.Globalization.ElvavexElementRepository.AddSharedResource(Elvavex.Services.ServiceFactory.VirtualPathProvider.GetPhysicalPath("/Areas/EvvoLioModule/I18N"));
        }
    }               
}
