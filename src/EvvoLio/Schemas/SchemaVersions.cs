/*
 * Registers schema upgrades for Order, Product and ProductVariant with the shared schema version
 * manager. Each entry pairs a version number with this assembly, and most also list the field
 * names that version brings in. Order gets versions 1 through 8 as field lists and version 9 as
 * its own upgrade type. Product and ProductVariant each register one version here.
 */
using Kooboo.CMS.Content.Services;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Common.Runtime.Dependency;
using Elvavex.Schemas;
using Elvavex.Cms.Eshop.Schemas.Order;

namespace EvvoLio.Schemas
{
	public static class SchemaVersions
    {
        public static void Init()
        {
            var v = Elvavex.Services.ServiceFactory.SchemaVesionManager;
			var a = typeof(SchemaVersions).Assembly;
            // Each Order version lists only the fields it adds, and the versions are registered in
            // ascending order.
            v.AddVersion("Order", new ResourceVersionUpgrade(1, a, "ConfigUUID", "MemberUUID", "OrderSite"));
			v.AddVersion("Order", new ResourceVersionUpgrade(2, a, "TrackingCodes"));
			v.AddVersion("Order", new ResourceVersionUpgrade(3, a, "Notes"));
			v.AddVersion("Order", new ResourceVersionUpgrade(4, a, "Currency"));
			v.AddVersion("Order", new ResourceVersionUpgrade(5, a, "VatNumberChecked"));
			v.AddVersion("Order", new ResourceVersionUpgrade(6, a, "Documents"));
			v.AddVersion("Order", new ResourceVersionUpgrade(7, a, "DeliveryPlace"));
            v.AddVersion("Order", new ResourceVersionUpgrade(8, a, "HeurekaConfirm", "RegistrationConfirm"));
            // Version 9 has its own upgrade class rather than a list of field names.
            v.AddVersion("Order", new Version9( a ));
            v.AddVersion("Product", new ResourceVersionUpgrade(11, a, "Availability", "ZboziTree"));
            v.AddVersion("ProductVariant", new ResourceVersionUpgrade(5, a, "Availability"));
        }
    }
}
