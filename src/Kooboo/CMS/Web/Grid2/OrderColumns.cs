/*
 * Adds order-grid columns. The base class casts the row to an Order and loads the ShopConfig for
 * the order's site, or the current site, under the order's config UUID or "Shop.eshop". The
 * subclasses map delivery, payment and state ids to config titles. A missing order or delivery or
 * payment match renders "-".
 */
using System.Linq;
using Kooboo.Web.Mvc.Grid2;
using Elvavex.Helpers;
using EvvoLio.Models.Contents;
using System.Web.Mvc;
using System.Web;
using Kooboo.CMS.Sites.Models;
using Kooboo.CMS.Common.Persistence.Non_Relational;

namespace Kooboo.CMS.Web.Grid2
{
    public abstract class OrderBaseColumn : GridItemColumn
    {
        protected Order order;
        protected EvvoLio.Cms.Config.ShopConfig config;

        public OrderBaseColumn(IGridColumn gridColumn, object dataItem, object propertyValue)
            : base(gridColumn, dataItem, propertyValue)
        {
            // The result may be null. Each subclass checks for that before using order.
            order = TextContentHelper.CastObjectTo<Order>(DataItem);

            // A null order gives a null site here, and the next line then falls back to
            // Site.Current.
            Site site = order == null ? null : new Site(order.OrderSite).AsActual();

            site = site ?? Site.Current;
            // The config key falls back in the same way: an order with a null ConfigUUID reads
            // "Shop.eshop".
            config = Elvavex.Services.ServiceFactory.ConfigManager.Get<EvvoLio.Cms.Config.ShopConfig>(site, (order == null ? null : order.ConfigUUID) ?? "Shop.eshop", true, true);
        }
    }
    public class OrderDeliveryColumn : OrderBaseColumn
    {
        public OrderDeliveryColumn(IGridColumn gridColumn, object dataItem, object propertyValue)
            : base(gridColumn, dataItem, propertyValue)
        {

        }
        public override IHtmlString RenderItemColumn(ViewContext viewContext)
        {

            var d = config.deliveries;
            // Dictionary keys are strings, so a DeliveryId of 3 is looked up as "3".
            if (order == null || !d.ContainsKey(order.DeliveryId.ToString())) return new HtmlString("-");

            var delv = d[order.DeliveryId.ToString()];
            return new HtmlString(delv.Title);
        }
    }
    public class OrderPaymentColumn : OrderBaseColumn
    {
        public OrderPaymentColumn(IGridColumn gridColumn, object dataItem, object propertyValue)
            : base(gridColumn, dataItem, propertyValue)
        {

        }

        public override IHtmlString RenderItemColumn(ViewContext viewContext)
        {
            // Follows the same pattern as the delivery column, using PaymentId against the
            // payments dictionary.
            if (order == null || !config.payments.ContainsKey(order.PaymentId.ToString())) return new HtmlString("-");

            var p = config.payments[order.PaymentId.ToString()];

            return new HtmlString(p.Title);
        }
    }

    public class OrderStateColumn : OrderBaseColumn
    {
        public OrderStateColumn(IGridColumn gridColumn, object dataItem, object propertyValue)
            : base(gridColumn, dataItem, propertyValue)
        {

        }

        public override IHtmlString RenderItemColumn(ViewContext viewContext)
        {
            if (order == null) return new HtmlString("-");
            // Compares the state's UUID as a string against the stored OrderState string.
            var state = config.OrderStates.FirstOrDefault(it => it.UUID.ToString() == order.OrderState);

            // When no configured state matches, the raw stored value is shown instead of "-".
            if (state == null) return new HtmlString(order.OrderState);
            return new HtmlString(state.Title);
        }
    }
}
