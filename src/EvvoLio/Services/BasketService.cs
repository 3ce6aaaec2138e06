using System;
using System.Linq;
using System.Web;
using Elvavex.Helpers;
using EvvoLio.Models;
using EvvoLio.Models.Contents;
using Kooboo.CMS.Common.Runtime;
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
        /// The module's basket; an empty key is the shop's default module ("eshop"), the one the
        /// checkout uses.
        /// </summary>
        static string key(string basketKey)
        {
            return string.IsNullOrEmpty(basketKey) ? ShopService.DefaultModuleKey : basketKey;
        }

        static string sessionKey(string basketKey)
        {
            return "Basket_" + key(basketKey).FormatAsClassname();
        }

        public virtual Basket GetBasket(string basketKey, bool createIfNotExist)
        {
            var basket = Session.GetItem<Basket>(sessionKey(basketKey));
            if (basket == null && createIfNotExist)
            {
                basket = EngineContext.Current.Resolve<Basket>();
                basket.BasketKey = key(basketKey);
                basket.Created = DateTime.Now;
                StoreBasket(basket);
            }
            return basket;
        }

        public virtual void StoreBasket(Basket basket)
        {
            HttpContext.Current.Session.SetValue(sessionKey(basket.BasketKey), basket);
        }

        public virtual void ClearBasket(string basketKey)
        {
            HttpContext.Current.Session.SetValue<Basket>(sessionKey(basketKey), null);
        }

        /// <summary>
        /// Adds count pieces of the product (of the variant, with the free-text variant); the
        /// same product and variant already in the basket grows by count.
        /// </summary>
        public virtual void AddToBasket(Basket basket, string productUUID, double count, string variantUUID, string variant)
        {
            if (basket.DataRepository.GetObject<Product>(productUUID) == null)
                throw new Exception(string.Format("Produkt '{0}' neexistuje.", productUUID));
            variantUUID = variantUUID ?? "";
            variant = variant ?? "";
            var item = basket.Items.FirstOrDefault(it => it.ProductUUID == productUUID && (it.VariantUUID ?? "") == variantUUID && (it.Variant ?? "") == variant);
            if (item == null)
            {
                item = EngineContext.Current.Resolve<BasketItem>();
                item.ProductUUID = productUUID;
                item.VariantUUID = variantUUID;
                item.Variant = variant;
                item.Count = count;
                item.DataRepository = basket.DataRepository;
                basket.Items.Add(item);
            }
            else
            {
                item.Count += count;
            }
            basket.LastItemGuid = item.Guid;
        }

        public virtual void RemoveItem(Basket basket, Guid guid)
        {
            basket.Items.RemoveAll(it => it.Guid == guid);
        }

        /// <summary>Sets the item's count; a variant, when given, is a variant's UUID or the free text.</summary>
        public virtual void ChangeItem(Basket basket, Guid guid, double count, string variant)
        {
            var item = basket.Items.FirstOrDefault(it => it.Guid == guid);
            if (item == null) return;
            item.Count = count;
            if (!string.IsNullOrEmpty(variant))
            {
                if (basket.DataRepository.GetObject<ProductVariant>(variant) != null) item.ChangeVariant(variant);
                else item.Variant = variant;
            }
        }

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
