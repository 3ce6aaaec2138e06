// The sample shop's own start, compiled with the site: it registers the delivery and payment
// services the shop uses, with the keys and settings of its Web.config, as a shop deploying the
// module does.
using System;
using System.Configuration;
using System.Linq;
using Elvavex.CMS.Eshop.Services.DeliveryServices;
using EvvoLio.Services;
using EvvoLio.Services.PaymentServices;
using Kooboo.CMS.Common;
using Kooboo.CMS.Common.Runtime.Dependency;

[Dependency(typeof(IHttpApplicationEvents), ComponentLifeStyle.Singleton, Key = "SampleShop", Order = 200)]
public class SampleShop : HttpApplicationEvents
{
    static string setting(string name)
    {
        return ConfigurationManager.AppSettings["SampleShop." + name];
    }

    static int[] ids(string name)
    {
        return (setting(name) ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
    }

    public override void Application_Start(object sender, EventArgs e)
    {
        base.Application_Start(sender, e);
        var deliveries = ServiceFactory.DeliveryServiceManager;
        deliveries.RegisterService("zasilkovna", new ZasilkovnaDelivery("zasilkovna", setting("Zasilkovna.ApiKey"), ids("Zasilkovna.DeliveryIds")));
        deliveries.RegisterService("balikovna", new ZasilkovnaDelivery("balikovna") { PartialView = "Balikovna", DeliveryIds = ids("Balikovna.DeliveryIds") });
        deliveries.RegisterService("napostu", new ZasilkovnaDelivery("napostu") { PartialView = "NaPostu", DeliveryIds = ids("NaPostu.DeliveryIds") });

        var payments = ServiceFactory.PaymentServiceManager;
        payments.RegisterService("cetelem", new Cetelem("cetelem")
        {
            PartnerId = setting("Cetelem.PartnerId"),
            PaymentId = int.Parse(setting("Cetelem.PaymentId")),
            ElvavexMode = setting("Cetelem.TestMode") != "false"
        });
        payments.RegisterService("heureka", new HeurekaOvereno("heureka")
        {
            SecretKey = setting("Heureka.SecretKey"),
            QuestionnaireUrl = setting("Heureka.Url")
        });
    }
}
