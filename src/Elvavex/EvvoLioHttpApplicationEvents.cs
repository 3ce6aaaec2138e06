/*
 * Singleton application-events hook. When the type is first used, it registers ManufacturerConfig
 * as a known module config type and initialises schema versions. At application start it runs the
 * base start and then subscribes a product pre-delete handler.
 */
using Elvavex.CMS.Eshop.Services;
using Elvavex.CMS.Eshop.Services.DeliveryServices;
using System;
using Elvavex.SiteModules;
using Elvavex.SystemOverride;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Common;
using EvvoLio.Cms;
using Kooboo.CMS.Content.Models;
using Elvavex.Schemas;
using EvvoLio.Cms.Config;
using Elvavex.Cms.Config;
using Elvavex.Cms.Eshop.Schemas.Order;

namespace Elvavex
{
    [Dependency(typeof(IHttpApplicationEvents), ComponentLifeStyle.Singleton, Order = 101, Key = "EvvoLioHttpApplicationEvents")]
    public class EvvoLioHttpApplicationEvents : Kooboo.CMS.Common.HttpApplicationEvents
    {
        static EvvoLioHttpApplicationEvents()
        {
            ModuleConfigBase.KnownTypes.Add(typeof(ManufacturerConfig));
            EvvoLio.Schemas.SchemaVersions.Init();
        }

        public override void Application_Start(object sender, EventArgs e)
        {
            base.Application_Start(sender, e);

            // From here on, deleting a Product content item first calls
            // ContentEvents.OnProductPreDelete.
            ContentEventsSubscriber.RegisterEvent("Product", ContentAction.PreDelete, EvvoLio.Cms.ContentEvents.OnProductPreDelete);
        }
    }
}
