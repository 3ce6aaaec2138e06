/*
 * Wraps one order line stored as CMS content. Each scalar property reads and writes a named field
 * through the base class's GetValue and SetValue, so the string key in each accessor is the stored
 * field name. Three lazy links resolve the stored OrderUUID, ProductUUID and ProductVariantUUID
 * into Order, Product and ProductVariant objects when they are read. The formatted price
 * properties depend on the order link: they take site and currency from the linked Order and pass
 * one stored price to the shop service's FormatFrontPrice.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Kooboo.CMS.Common.Runtime.Dependency;
using Elvavex.Models.Contents;
using Kooboo.CMS.Content.Models;
using Elvavex.Models.Metadata;
using Elvavex.Utils;
using System.Web.Mvc;


namespace EvvoLio.Models.Contents
{
    /// <summary>
    /// Registered as a transient ElvavexContentWrapper component under the key OrderItem, so each
    /// resolution yields a new instance. The same key is passed as the schema name in the
    /// parameterless constructor below.
    /// </summary>
    [Dependency(typeof(ElvavexContentWrapper), ComponentLifeStyle.Transient, Key = "OrderItem", Order = 1)]
    [DataContract]
    [SchemaDisplay("OrderItem")]
    public class OrderItem : ElvavexContentWrapper
    {
        /// <summary>
        /// Binds the wrapper to the OrderItem schema with a null second argument. The other
        /// constructors chain here first, so the schema is set before any folder or repository is
        /// assigned.
        /// </summary>
        public OrderItem()
            : base("OrderItem", null)
        {

        }

        public OrderItem(Repository repo)
            : this()
        {
            repository = repo;
        }

        /// <summary>
        /// FolderName and repository are set only after the schema binding from this(). repo
        /// defaults to null, so callers can supply just the folder.
        /// </summary>
        public OrderItem(string folderName, Repository repo = null)
            : this()
        {
            FolderName = folderName;
            repository = repo;
        }

        /// <summary>
        /// Each link's selector reads a UUID property from the OrderItem passed to GetValue, and
        /// that stored UUID decides which related object is returned.
        /// </summary>
        LazyLink<Order, OrderItem> order = new LazyLink<Order, OrderItem>(par => par.OrderUUID, false);
        LazyLink<Product, OrderItem> product = new LazyLink<Product, OrderItem>(par => par.ProductUUID, false);
        LazyLink<ProductVariant, OrderItem> productVariant = new LazyLink<ProductVariant, OrderItem>(par => par.ProductVariantUUID, false);


        /// <summary>
        /// The key string in GetValue and SetValue must stay identical within each property, or the
        /// setter writes one field while the getter reads another. The Display and GridColumn Order
        /// values, 10 to 130 in steps of ten, set the order of editor fields and grid columns.
        /// </summary>
        [DataMember]
        [Display(Name="Název produktu", Order=10, GroupName="")]
        [GridMvc.DataAnnotations.GridColumn(Title="Název produktu", FilterEnabled=true, FilterWidgetType="TextFilterWidget")]
        public virtual string Title
        {
            get
            {
                return this.GetValue<string>("Title", null);
            }
            set
            {
                this.SetValue("Title", value);
            }
        }


        /// <summary>
        /// The order link's selector reads this key to find the Order that the formatted prices
        /// take site and currency from.
        /// </summary>
        [DataMember]
        [Display(Name="Objednávka", Order=20, GroupName="")]
        [GridMvc.DataAnnotations.GridColumn(Title="Objednávka", FilterEnabled=true, FilterWidgetType="TextFilterWidget")]
        public virtual string OrderUUID
        {
            get
            {
                return this.GetValue<string>("OrderUUID", null);
            }
            set
            {
                this.SetValue("OrderUUID", value);
            }
        }


        [DataMember]
        [Display(Name="Produkt", Order=30, GroupName="")]
        [GridMvc.DataAnnotations.GridColumn(Title="Produkt", FilterEnabled=true, FilterWidgetType="TextFilterWidget")]
        public virtual string ProductUUID
        {
            get
            {
                return this.GetValue<string>("ProductUUID", null);
            }
            set
            {
                this.SetValue("ProductUUID", value);
            }
        }


        [DataMember]
        [Display(Name="Varianta produktu", Order=40, GroupName="")]
        [GridMvc.DataAnnotations.GridColumn(Title="Varianta produktu", FilterEnabled=true, FilterWidgetType="TextFilterWidget")]
        public virtual string ProductVariantUUID
        {
            get
            {
                return this.GetValue<string>("ProductVariantUUID", null);
            }
            set
            {
                this.SetValue("ProductVariantUUID", value);
            }
        }


        [DataMember]
        [Display(Name="Kód produktu", Order=50, GroupName="")]
        [GridMvc.DataAnnotations.GridColumn(Title="Kód produktu", FilterEnabled=true, FilterWidgetType="TextFilterWidget")]
        public virtual string Code
        {
            get
            {
                return this.GetValue<string>("Code", null);
            }
            set
            {
                this.SetValue("Code", value);
            }
        }


        [DataMember]
        [Display(Name="EAN kód produktu", Order=60, GroupName="")]
        [GridMvc.DataAnnotations.GridColumn(Title="EAN kód produktu", FilterEnabled=true, FilterWidgetType="TextFilterWidget")]
        public virtual string CodeEan
        {
            get
            {
                return this.GetValue<string>("CodeEan", null);
            }
            set
            {
                this.SetValue("CodeEan", value);
            }
        }


        /// <summary>
        /// Numeric fields are nullable and are read with null as the default, so callers must
        /// handle null. The formatted properties below substitute 0.
        /// </summary>
        [DataMember]
        [Display(Name="Množství", Order=70, GroupName="")]
        [GridMvc.DataAnnotations.GridColumn(Title="Množství", FilterEnabled=true, FilterWidgetType="NumberFilterWidget")]
        public virtual decimal? Amount
        {
            get
            {
                return this.GetValue<decimal?>("Amount", null);
            }
            set
            {
                this.SetValue("Amount", value);
            }
        }


        [DataMember]
        [Display(Name="Cena položky bez DPH", Order=80, GroupName="")]
        [GridMvc.DataAnnotations.GridColumn(Title="Cena položky bez DPH", FilterEnabled=true, FilterWidgetType="NumberFilterWidget")]
        public virtual decimal? ItemPrice
        {
            get
            {
                return this.GetValue<decimal?>("ItemPrice", null);
            }
            set
            {
                this.SetValue("ItemPrice", value);
            }
        }


        [DataMember]
        [Display(Name="Cena položky s DPH", Order=90, GroupName="")]
        [GridMvc.DataAnnotations.GridColumn(Title="Cena položky s DPH", FilterEnabled=true, FilterWidgetType="NumberFilterWidget")]
        public virtual decimal? ItemPriceWithVat
        {
            get
            {
                return this.GetValue<decimal?>("ItemPriceWithVat", null);
            }
            set
            {
                this.SetValue("ItemPriceWithVat", value);
            }
        }


        [DataMember]
        [Display(Name="Celková cena s DPH", Order=100, GroupName="")]
        [GridMvc.DataAnnotations.GridColumn(Title="Celková cena s DPH", FilterEnabled=true, FilterWidgetType="NumberFilterWidget")]
        public virtual decimal? PriceTotal
        {
            get
            {
                return this.GetValue<decimal?>("PriceTotal", null);
            }
            set
            {
                this.SetValue("PriceTotal", value);
            }
        }


        [DataMember]
        [Display(Name="Stav skladu", Order=110, GroupName="")]
        [GridMvc.DataAnnotations.GridColumn(Title="Stav skladu", FilterEnabled=true, FilterWidgetType="NumberFilterWidget")]
        public virtual decimal? StoreAmount
        {
            get
            {
                return this.GetValue<decimal?>("StoreAmount", null);
            }
            set
            {
                this.SetValue("StoreAmount", value);
            }
        }


        [DataMember]
        [Display(Name="Sazba DPH", Order=120, GroupName="")]
        [GridMvc.DataAnnotations.GridColumn(Title="Sazba DPH", FilterEnabled=true, FilterWidgetType="NumberFilterWidget")]
        public virtual decimal? VatRate
        {
            get
            {
                return this.GetValue<decimal?>("VatRate", null);
            }
            set
            {
                this.SetValue("VatRate", value);
            }
        }


        /// <summary>
        /// Stored as its own field next to StoreAmount. Nothing in this class derives it from
        /// StoreAmount or Amount.
        /// </summary>
        [DataMember]
        [Display(Name="Blokované zbožína skladě", Order=130, GroupName="")]
        [GridMvc.DataAnnotations.GridColumn(Title="Blokované zbožína skladě", FilterEnabled=true, FilterWidgetType="NumberFilterWidget")]
        public virtual decimal? BlockedAmount
        {
            get
            {
                return this.GetValue<decimal?>("BlockedAmount", null);
            }
            set
            {
                this.SetValue("BlockedAmount", value);
            }
        }
        

        /// <summary>
        /// The getter passes this item to the link so its selector can read ProductUUID. The setter
        /// hands only the object to the link and does not write ProductUUID in this class.
        /// </summary>
        public Product Product
        {
            get
            {
                return this.product.GetValue(this);
            }
            set
            {
                this.product.SetValue(value);
            }
        }

        public ProductVariant ProductVariant
        {
            get
            {
                return this.productVariant.GetValue(this);
            }
            set
            {
                this.productVariant.SetValue(value);
            }
        }

        /// <summary>
        /// Resolved through the order link on every read. Each formatted price access calls this
        /// getter twice, once for OrderSite and once for Currency.
        /// </summary>
        public Order Order
        {
            get
            {
                return this.order.GetValue(this);
            }
            set
            {
                this.order.SetValue(value);
            }
        }

        /// <summary>
        /// Order must resolve to an order, because site and currency are read from it. A null
        /// ItemPrice is passed as 0, so an unpriced line is formatted as zero instead of passing
        /// null.
        /// </summary>
        public string FormatedItemPrice
        {
            get
            {
                return EvvoLio.Services.ServiceFactory.ShopService.FormatFrontPrice(Order.OrderSite, Order.Currency, ItemPrice ?? 0, true, true);
            }
        }

        /// <summary>
        /// Same call as FormatedItemPrice but uses the unit price with VAT, and null again becomes
        /// 0.
        /// </summary>
        public string FormatedItemPriceWithVat
        {
            get
            {
                return EvvoLio.Services.ServiceFactory.ShopService.FormatFrontPrice(Order.OrderSite, Order.Currency, ItemPriceWithVat ?? 0, true, true);
            }
        }

        /// <summary>
        /// Formats the stored PriceTotal as saved. The total is not recomputed here from Amount and
        /// a unit price.
        /// </summary>
        public string FormatedPriceTotal
        {
            get
            {
                return EvvoLio.Services.ServiceFactory.ShopService.FormatFrontPrice(Order.OrderSite, Order.Currency, PriceTotal ?? 0, true, true);
            }
        }
    }
}
