using EvvoLio.Cms.Config;
using EvvoLio.Services;
using Kooboo.CMS.Common.Runtime;
using Kooboo.CMS.Sites.Models;

namespace EvvoLio.Services
{
    /// <summary>
    /// Factory class for EvvoLio services
    /// </summary>
    public static class ServiceFactory
    {
        public static ShopService ShopService
        {
            get
            {
                var service = EngineContext.Current.Resolve<ShopService>();

                return service;
            }
            set
            {
                EngineContext.Current.ContainerManager.AddComponentInstance<ShopService>(value, "");
            }
        }

        public static OrderService OrderService
        {
            get
            {
                var service = EngineContext.Current.Resolve<OrderService>();

                return service;
            }
            set
            {
                EngineContext.Current.ContainerManager.AddComponentInstance<OrderService>(value, "");
            }
        }

        public static BasketService BasketService
        {
            get
            {
                var service = EngineContext.Current.Resolve<BasketService>();

                return service;
            }
            set
            {
                EngineContext.Current.ContainerManager.AddComponentInstance<BasketService>(value, "");
            }
        }

        public static PaymentServiceManager PaymentServiceManager
        {
            get
            {
                var service = EngineContext.Current.Resolve<PaymentServiceManager>();
                return service;
            }
            set
            {
                EngineContext.Current.ContainerManager.AddComponentInstance<PaymentServiceManager>(value, "");
            }
        }

        public static Elvavex.CMS.Eshop.Services.DeliveryServiceManager DeliveryServiceManager
        {
            get
            {
                var service = EngineContext.Current.Resolve<Elvavex.CMS.Eshop.Services.DeliveryServiceManager>();
                return service;
            }
            set
            {
                EngineContext.Current.ContainerManager.AddComponentInstance<Elvavex.CMS.Eshop.Services.DeliveryServiceManager>(value, "");
            }
        }

        public static InvoiceService InvoiceService
        {
            get
            {
                var service = EngineContext.Current.Resolve<InvoiceService>();
                return service;
            }
            set
            {
                EngineContext.Current.ContainerManager.AddComponentInstance<InvoiceService>(value, "");
            }
        }

        public static CatalogService CatalogService
        {
            get
            {
                var service = EngineContext.Current.Resolve<CatalogService>();
                return service;
            }
            set
            {
                EngineContext.Current.ContainerManager.AddComponentInstance<CatalogService>(value, "");
            }
        }

        public static CourseService CourseService
        {
            get
            {
                var service = EngineContext.Current.Resolve<CourseService>();
                return service;
            }
            set
            {
                EngineContext.Current.ContainerManager.AddComponentInstance<CourseService>(value, "");
            }
        }
    }
}
