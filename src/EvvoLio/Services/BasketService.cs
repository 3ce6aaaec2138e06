using EvvoLio.Models;
using Kooboo.CMS.Common.Runtime.Dependency;

namespace EvvoLio.Services
{
    /// <summary>
    /// The shopping baskets of the session.
    /// </summary>
    [Dependency(typeof(BasketService), ComponentLifeStyle.Singleton, Order = 1)]
    public class BasketService
    {
        /// <summary>
        /// The price of one unit of the item, in the base currency: its special price, its price
        /// list price, or the variant's (else the product's) price less the price category's
        /// discount.
        /// </summary>
        public virtual double GetItemPrice(BasketItem item, bool withVat)
        {
            var vat = withVat ? 1 + item.VatRate : 1;
            if (item.SpecialItemPrice != null) return item.SpecialItemPrice.Value * vat;
            if (item.ProductPrice != null) return (double)item.ProductPrice.Price * vat;

            decimal? price = null;
            if (item.ProductVariant != null) price = withVat ? item.ProductVariant.PriceWithVat : item.ProductVariant.Price;
            if (price == null && item.Product != null) price = withVat ? item.Product.PriceWithVat : item.Product.Price;
            var result = (double)(price ?? 0);
            if (item.PriceCategory != null && item.PriceCategory.Discount != 0)
                result = result * (1 - (double)item.PriceCategory.Discount);
            return result;
        }
    }
}
