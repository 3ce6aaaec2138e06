using EvvoLio.Cms.Config;
using EvvoLio.Models.Contents;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Sites.Models;

namespace EvvoLio.Services
{
    /// <summary>
    /// Order tasks: the checkout model of the session, saving new orders, and order administration.
    /// </summary>
    [Dependency(typeof(OrderService), ComponentLifeStyle.Singleton, Order = 1)]
    public class OrderService
    {
        /// <summary>
        /// The state of the order in the shop config it was made with, or null when the config has
        /// no such state.
        /// </summary>
        public virtual OrderState GetOrderState(Order order)
        {
            var config = order.GetConfig() ?? ServiceFactory.ShopService.GetConfig(order.OrderSite ?? Site.Current.FullName);
            return config.GetOrderState(order.OrderState);
        }

        public virtual ShopConfig.DeliveryDefinition GetOrderDelivery(string siteName, int deliveryId)
        {
            return ServiceFactory.ShopService.GetSiteService(siteName ?? Site.Current.FullName).GetDelivery(deliveryId);
        }

        public virtual ShopConfig.PaymentDefinition GetOrderPayment(string siteName, int paymentId)
        {
            return ServiceFactory.ShopService.GetSiteService(siteName ?? Site.Current.FullName).GetPayment(paymentId);
        }
    }
}
