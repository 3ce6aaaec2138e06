/*
 * Static accessors for the shop's services, backed by the engine's dependency container: each
 * getter resolves its type again on every read, and each setter registers the given instance with
 * the container under an empty name.
 */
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
        /// <summary>
        /// Nothing is cached in this class, so every read goes to the container; ShopService
        /// declares a singleton lifestyle, so reads of it return the container's single instance.
        /// </summary>
        public static ShopService ShopService
        {
            get
            {
                return EngineContext.Current.Resolve<ShopService>();
            }
            set
            {
                // Registers value with an empty component name; the getter still goes through
                // Resolve, so what it returns afterwards is decided by the container.
                EngineContext.Current.ContainerManager.AddComponentInstance<ShopService>(value, "");
            }
        }

        public static OrderService OrderService
        {
            get
            {
                return EngineContext.Current.Resolve<OrderService>();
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
                return EngineContext.Current.Resolve<BasketService>();
            }
            set
            {
                EngineContext.Current.ContainerManager.AddComponentInstance<BasketService>(value, "");
            }
        }

        /// <summary>
        /// PaymentServiceManager builds /payment/{service}/{action} URLs and forwards those calls
        /// to the payment service found by key, returning a not-found result for an unknown key.
        /// </summary>
        public static PaymentServiceManager PaymentServiceManager
        {
            get
            {
                return EngineContext.Current.Resolve<PaymentServiceManager>();
            }
            set
            {
                EngineContext.Current.ContainerManager.AddComponentInstance<PaymentServiceManager>(value, "");
            }
        }

        /// <summary>
        /// The delivery manager comes from a different namespace than the other services but is
        /// resolved and registered the same way.
        /// </summary>
        public static Elvavex.CMS.Eshop.Services.DeliveryServiceManager DeliveryServiceManager
        {
            get
            {
                return EngineContext.Current.Resolve<Elvavex.CMS.Eshop.Services.DeliveryServiceManager>();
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
                return EngineContext.Current.Resolve<InvoiceService>();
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
                return EngineContext.Current.Resolve<CatalogService>();
            }
            set
            {
                EngineContext.Current.ContainerManager.AddComponentInstance<CatalogService>(value, "");
            }
        }

        /// <summary>
        /// CourseService follows the same resolve-on-read, register-on-write pattern as the other
        /// accessors.
        /// </summary>
        public static CourseService CourseService
        {
            get
            {
                return EngineContext.Current.Resolve<CourseService>();
            }
            set
            {
                EngineContext.Current.ContainerManager.AddComponentInstance<CourseService>(value, "");
            }
        }
    }
}
