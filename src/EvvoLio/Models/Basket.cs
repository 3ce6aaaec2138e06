/*
 * Keeps a shopping basket that survives data-contract serialization. Basket holds BasketItem lines
 * and totals their prices, counts and stock checks. Each BasketItem serializes only UUIDs, count,
 * price override and tags, and loads its product, variant, price category and product price on
 * demand from a content repository. The repository is not serialized: Basket stores its name, and
 * OnDeserialized looks it up again and passes it to every item, because the items' loaders read
 * it. Item prices come from the basket service and formatting from the shop service; DeliveryPrice
 * is a separate record for a delivery and payment pairing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;
using Kooboo.CMS.Common.Runtime;
using Kooboo.CMS.Common.Runtime.Dependency;
using EvvoLio.Models.Contents;
using Elvavex.Services;
using Kooboo.CMS.Content.Models;
using Elvavex.Helpers;

namespace EvvoLio.Models
{
    /// <summary>
    /// Only members marked DataMember are written, in the listed Order, so totals and
    /// DataRepository are recomputed or restored instead of stored.
    /// </summary>
    [DataContract, Dependency(typeof(Basket), Order = 1)]
    public class Basket
    {
        /// <summary>
        /// Filled once by the static constructor with Basket and BasketItem, the two types that
        /// make up a serialized basket here.
        /// </summary>
        public static List<Type> KnownTypes;

        static Basket()
        {
            KnownTypes = new List<Type>();
            KnownTypes.Add(typeof(Basket));
            KnownTypes.Add(typeof(BasketItem));
        }

        [DataMember(Order = 1)]
        public DateTime Created { get; set; }

        [DataMember(Order = 2)]
        public string BasketKey { get; set; }

        [DataMember(Order = 3)]
        public List<BasketItem> Items { get; set; }

        /// <summary>
        /// Holds the Guid of one entry in Items; LastItem resolves it and yields null when no item
        /// carries it.
        /// </summary>
        [DataMember(Order = 4)]
        public Guid LastItemGuid { get; set; }

        /// <summary>
        /// Name of DataRepository, serialized so OnDeserialized can fetch the same repository
        /// again.
        /// </summary>
        [DataMember(Order = 5)]
        public string RepositoryName { get; set; }

        [DataMember(Order = 6)]
        public Dictionary<string, object> Tags { get; set; }

        public double Price
        {
            get
            {
                return Items.Sum(it => it.Price);
            }
        }

        public string FormatedPrice
        {
            get
            {
                return EvvoLio.Services.ServiceFactory.ShopService.FormatFrontPrice((decimal)Price, true, null, true);
            }
        }

        /// <summary>
        /// Gross total built the same way from each item's VAT-inclusive line price.
        /// </summary>
        public double PriceWithVat
        {
            get
            {
                return Items.Sum(it => it.PriceWithVat);
            }
        }

        public string FormatedPriceWithVat
        {
            get
            {
                return EvvoLio.Services.ServiceFactory.ShopService.FormatFrontPrice((decimal)PriceWithVat, true, null, true);
            }
        }

        /// <summary>
        /// Sum of item counts, a double because Count is a double; counts 1.5 and 2 give 3.5.
        /// </summary>
        public double Count
        {
            get
            {
                return Items.Sum(it => it.Count);
            }
        }

        /// <summary>
        /// A null key is formatted as an empty string, so the result still starts with basket_.
        /// </summary>
        public string BasketClass
        {
            get
            {
                return "basket_" + (BasketKey ?? "").FormatAsClassname();
            }
        }

        public BasketItem LastItem
        {
            get
            {
                return Items.FirstOrDefault(it => it.Guid == LastItemGuid);
            }
        }

        /// <summary>
        /// True when no item asks for more than its StoreAmount, so an empty basket also counts as
        /// all in store; an item with Count 3 and StoreAmount 2 makes it false.
        /// </summary>
        public bool AllInStore
        {
            get
            {
                return !Items.Any(it => it.Count > (double)it.StoreAmount);
            }
        }

        /// <summary>
        /// True when at least one item fits its stock; an empty basket gives false, unlike
        /// AllInStore.
        /// </summary>
        public bool AnyInStore
        {
            get
            {
                return Items.Any(it => it.Count <= (double)it.StoreAmount);
            }
        }

        /// <summary>
        /// Not deserialized
        /// </summary>
        [ScriptIgnore]
        public Kooboo.CMS.Content.Models.Repository DataRepository { get; set; }

        /// <summary>
        /// Starts empty and takes the repository returned for a null name, recording its Name when
        /// one is found so the basket can be reattached to it after deserialization.
        /// </summary>
        public Basket()
        {
            Items = new List<BasketItem>();
            Tags = new Dictionary<string, object>();
            DataRepository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(null);
            if (DataRepository != null)
                RepositoryName = DataRepository.Name;
        }

        /// <summary>
        /// Obsolete with the error flag set, so any call fails to compile. It matched on product,
        /// and on variant only when variantUUID was non-empty, so an empty variant added to the
        /// first line of that product whatever its variant; a miss created a new line from the
        /// dependency container.
        /// </summary>
        [Obsolete("Moved to BasketService", true)]
        public void AddToBasket(string productUUID, double count, string variantUUID = "")
        {
            var itemsql = from it in Items where it.ProductUUID == productUUID select it;
            if (!string.IsNullOrEmpty(variantUUID))
                itemsql = from it in itemsql where it.VariantUUID == variantUUID select it;
            var item = itemsql.FirstOrDefault();
            if (item == null)
            {
                item = EngineContext.Current.Resolve<BasketItem>();
                item.ProductUUID = productUUID;
                item.VariantUUID = variantUUID;
                item.Count = count;
                item.DataRepository = DataRepository;
                Items.Add(item);
            }
            else
            {
                item.Count += count;
            }
        }

        /// <summary>
        /// Runs after deserialization: DataRepository is looked up again by RepositoryName and
        /// assigned to each item for their loaders, and Tags is recreated when the stored data had
        /// none.
        /// </summary>
        [OnDeserialized()]
        public void OnDeserialized(StreamingContext context)
        {
            DataRepository = ServiceFactory.DataRepository.GetRepository(RepositoryName);
            foreach (var item in Items)
                item.DataRepository = DataRepository;
            if (Tags == null)
                Tags = new Dictionary<string, object>();
        }
    }

    /// <summary>
    /// One basket line; the linked content objects are loaded through the loaders built in
    /// initLazies and kept out of script serialization by ScriptIgnore.
    /// </summary>
    [DataContract, Dependency(typeof(BasketItem), Order = 1)]
    public class BasketItem
    {
        /// <summary>
        /// Loader for Product keyed by ProductUUID; the setter also copies the new product's UUID
        /// so the serialized key follows the object. The variant, price category and product price
        /// fields below follow the same pattern.
        /// </summary>
        private Elvavex.Utils.LazyGet<Product, BasketItem> product;
        [ScriptIgnore]
        public Product Product
        {
            get
            {
                return product.GetValue(this);
            }
            set
            {
                product.SetValue(value);
                ProductUUID = value.UUID;
            }
        }
        private Elvavex.Utils.LazyGet<ProductVariant, BasketItem> productVariant;
        [ScriptIgnore]
        public ProductVariant ProductVariant
        {
            get
            {
                return productVariant.GetValue(this);
            }
            set
            {
                productVariant.SetValue(value);
                VariantUUID = value.UUID;
            }
        }

        private Elvavex.Utils.LazyGet<PriceCategory, BasketItem> priceCategory;
        [ScriptIgnore]
        public PriceCategory PriceCategory
        {
            get
            {
                return priceCategory.GetValue(this);
            }
            set
            {
                priceCategory.SetValue(value);
                PriceCategoryUUID = value.UUID;
            }
        }

        private Elvavex.Utils.LazyGet<ProductPrice, BasketItem> productPrice;
        [ScriptIgnore]
        public ProductPrice ProductPrice
        {
            get
            {
                // A product price already acquired is dropped when its UUID differs from
                // PriceCategoryUUID, so the following GetValue goes through the loader again with
                // ProductPriceUUID.
                if (productPrice.Acquired && productPrice.GetValue(this) != null && productPrice.GetValue(this).UUID != PriceCategoryUUID)
                {
                    productPrice.ResetValue();
                }
                return productPrice.GetValue(this);
            }
            set
            {
                productPrice.SetValue(value);
                ProductPriceUUID = value.UUID;
            }
        }

        /// <summary>
        /// Empty string when there is no current site, the site has no shop service, or the product
        /// cannot be loaded; otherwise the site service builds the URL from product and variant.
        /// </summary>
        public string ProductUrl
        {
            get
            {
                if (Kooboo.CMS.Sites.Models.Site.Current == null)
                    return "";
                var service = EvvoLio.Services.ServiceFactory.ShopService.GetSiteService(Kooboo.CMS.Sites.Models.Site.Current.FullName);
                if (service == null || Product == null)
                    return "";
                return service.GetProductUrl(Product, ProductVariant);
            }
        }

        /// <summary>
        /// Puts the variant's title and the free-text Variant, joined by a comma, in parentheses
        /// after the product title: Shirt, Red and XL give "Shirt (Red, XL)"; with neither part it
        /// is just the product title, or empty without a product.
        /// </summary>
        public string Title
        {
            get
            {
                string variantName = "";
                if (ProductVariant != null)
                    variantName += ProductVariant.Title;
                if (!string.IsNullOrEmpty(Variant))
                    variantName += (string.IsNullOrEmpty(variantName) ? "" : ", ") + Variant;
                if (string.IsNullOrEmpty(variantName))
                    return Product == null ? "" : Product.Title;
                return string.Format("{0} ({1})", Product == null ? "" : Product.Title, variantName);
            }
        }

        /// <summary>
        /// Not a data member; Basket and ProductListModel assign it after deserialization, and all
        /// four loaders read it, so it must be set before product data is read.
        /// </summary>
        public Repository DataRepository { get; set; }

        /// <summary>
        /// Identity of the line, given a new value in the constructor and matched by
        /// Basket.LastItemGuid.
        /// </summary>
        [DataMember(Order = 1)]
        public Guid Guid { get; set; }
        [DataMember(Order = 2)]
        public string ProductUUID { get; set; }
        [DataMember(Order = 3)]
        [System.ComponentModel.DataAnnotations.UIHint("BasketItemVariant")]
        public string VariantUUID { get; set; }
        [DataMember(Order = 4)]
        public string PriceCategoryUUID { get; set; }
        [DataMember(Order = 5)]
        public string ProductPriceUUID { get; set; }
        [DataMember(Order = 6)]
        public Dictionary<string, object> Attributes { get; set; }
        /// <summary>
        /// When set, this per-line price takes precedence over all others in the obsolete
        /// getItemPrice.
        /// </summary>
        [DataMember(Order = 7)]
        public double? SpecialItemPrice { get; set; }
        [DataMember(Order = 8)]
        public double Count { get; set; }

        [DataMember(Order = 9)]
        public Dictionary<string, object> Tags { get; set; }

        [DataMember(Order = 10)]
        public string Variant { get; set; }

        /// <summary>
        /// Copy of the product's values with null turned into an empty string and anything else
        /// into its ToString text; empty when the product cannot be loaded.
        /// </summary>
        public Dictionary<string, string> ProductValues
        {
            get
            {
                if (Product == null)
                    return new Dictionary<string, string>();
                return Product.Values.ToDictionary(it => it.Key, it => it.Value == null ? "" : it.Value.ToString());
            }
        }

        /// <summary>
        /// Preview size that ProductImage passes to the cached-image helper; protected, so derived
        /// items can set other sizes.
        /// </summary>
        protected int imagePreviewWidth = 100;
        protected int imagePreviewHeight = 100;
        /// <summary>
        /// Prefers a non-empty variant image, falls back to the product image, and passes an empty
        /// URL when neither exists.
        /// </summary>
        public string ProductImage
        {
            get
            {
                string imageUrl = "";
                if (ProductVariant != null && !string.IsNullOrEmpty(ProductVariant.Image))
                    imageUrl = ProductVariant.Image;
                else if (Product != null)
                    imageUrl = Product.Image ?? "";
                return Elvavex.Helpers.ElvavexViewHelper.GetCachedImageUrl(imageUrl, imagePreviewWidth, imagePreviewHeight, "");
            }
        }

        /// <summary>
        /// Net line total, ItemPrice × Count; 2 units at 49.5 give 99.
        /// </summary>
        public double Price
        {
            get
            {
                return ItemPrice * Count;
            }
        }

        public string FormatedPrice
        {
            get
            {
                return EvvoLio.Services.ServiceFactory.ShopService.FormatFrontPrice((decimal)Price, true, null, true);
            }
        }

        public double PriceWithVat
        {
            get
            {
                return Count * ItemPriceWithVat;
            }
        }

        public string FormatedPriceWithVat
        {
            get
            {
                return EvvoLio.Services.ServiceFactory.ShopService.FormatFrontPrice((decimal)PriceWithVat, true, null, true);
            }
        }
        /// <summary>
        /// Unit price without VAT as the basket service computes it for this line; ItemPriceWithVat
        /// asks the same method with VAT included.
        /// </summary>
        public double ItemPrice
        {
            get
            {
                return EvvoLio.Services.ServiceFactory.BasketService.GetItemPrice(this, false);
            }
        }
        public string FormatedItemPrice
        {
            get
            {
                return EvvoLio.Services.ServiceFactory.ShopService.FormatFrontPrice((decimal)ItemPrice, true, null, true);
            }
        }

        /// <summary>
        /// Uses the variant's Amount when a variant loads, otherwise the product's Amount, and 0
        /// when the chosen object has no amount or nothing loads; a variant without an amount
        /// yields 0 even if its product has one.
        /// </summary>
        public decimal StoreAmount
        {
            get
            {
                if (ProductVariant != null)
                    return ProductVariant.Amount ?? decimal.Zero;
                else
                    return Product != null ? Product.Amount ?? decimal.Zero : decimal.Zero;
            }
        }

        public double ItemPriceWithVat
        {
            get
            {
                return EvvoLio.Services.ServiceFactory.BasketService.GetItemPrice(this, true);
            }
        }
        public string FormatedItemPriceWithVat
        {
            get
            {
                return EvvoLio.Services.ServiceFactory.ShopService.FormatFrontPrice((decimal)ItemPriceWithVat, true, null, true);
            }
        }

        /// <summary>
        /// The product's VAT rate, or the shop's current high rate when the product cannot be
        /// loaded.
        /// </summary>
        public double VatRate
        {
            get
            {
                if (Product != null)
                    return (double)Product.VatPrice.VatRate;
                else
                    return EvvoLio.Services.ServiceFactory.ShopService.HighVatCurrentRate;
            }
        }

        /// <summary>
        /// Obsolete with the error flag set. Order of precedence: SpecialItemPrice, then
        /// ProductPrice, else the variant's or the product's price reduced by the category Discount
        /// taken as a fraction, so 200 with Discount 0.1 gives 180.
        /// </summary>
        [Obsolete("Use basketservice", true)]
        protected virtual double getItemPrice()
        {
            double price;
            if (SpecialItemPrice != null)
                return SpecialItemPrice ?? 0;
            else if (ProductPrice != null)
            {
                return (double)ProductPrice.Price;
            }
            else
            {
                price = 0;
                if (ProductVariant != null && ProductVariant.Price != null)
                {
                    price = (double)(ProductVariant.Price ?? decimal.Zero);
                }
                else if (Product != null && Product.Price != null)
                {
                    price = (double)(Product.Price ?? decimal.Zero);
                }
                if (PriceCategory != null && PriceCategory.Discount != decimal.Zero)
                {
                    price = price * ((double)1 - (double)PriceCategory.Discount);
                }
                return price;
            }
        }

        private double count = 0;

        /// <summary>
        /// Builds the four loaders, each reading its UUID and DataRepository from the item passed
        /// to GetValue; both the constructor and OnDeserializing call it, because the data-contract
        /// serializer does not run constructors.
        /// </summary>
        private void initLazies()
        {
            product = new Elvavex.Utils.LazyGet<Product, BasketItem>((par) => { return RepositoryHelper.GetObject<Product>(par.DataRepository, par.ProductUUID); });
            productVariant = new Elvavex.Utils.LazyGet<ProductVariant, BasketItem>((par) => { return RepositoryHelper.GetObject<ProductVariant>(par.DataRepository, par.VariantUUID); });
            priceCategory = new Elvavex.Utils.LazyGet<PriceCategory, BasketItem>((par) => { return RepositoryHelper.GetObject<PriceCategory>(par.DataRepository, par.PriceCategoryUUID); });
            productPrice = new Elvavex.Utils.LazyGet<ProductPrice, BasketItem>((par) => { return RepositoryHelper.GetObject<ProductPrice>(par.DataRepository, par.ProductPriceUUID); });
        }

        /// <summary>
        /// Runs before the members are filled, so the loaders exist before any property can reach
        /// them; Tags gets an empty default here.
        /// </summary>
        [OnDeserializing()]
        public void OnDeserializing(StreamingContext context)
        {
            initLazies();
            if (Tags == null)
                Tags = new Dictionary<string, object>();
        }
        public BasketItem()
        {
            initLazies();
            Guid = System.Guid.NewGuid();
            Count = 0;
            Tags = new Dictionary<string, object>();
        }

        /// <summary>
        /// Changes the variant by UUID only; the variant loader is reset so ProductVariant answers
        /// for the new UUID instead of the previous object.
        /// </summary>
        public void ChangeVariant(string variantUUID)
        {
            VariantUUID = variantUUID;
            productVariant.ResetValue();
        }
    }

    /// <summary>
    /// Only the DataMember fields are serialized; the titles and default prices are left out.
    /// </summary>
    [DataContract]
    public class DeliveryPrice
    {
        [DataMember]
        public bool Defined { get; set; }
        [DataMember]
        public int DeliveryId { get; set; }
        [DataMember]
        public int PaymentId { get; set; }
        [DataMember]
        public bool Allowed { get; set; }
        [DataMember]
        public double? PriceOfDelivery { get; set; }
        [DataMember]
        public double? PriceOfPayment { get; set; }

        public string DeliveryTitle { get; set; }
        public string PaymentTitle { get; set; }

        public double DefaultPriceOfDelivery { get; set; }
        public double DefaultPriceOfPayment { get; set; }
    }

}
