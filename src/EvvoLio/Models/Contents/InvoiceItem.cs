/*
 * Wraps one invoice line stored as a content item of the schema named InvoiceItem. Each stored
 * field is a typed property whose getter and setter pass the property's own name as the field key
 * to GetValue and SetValue in the base wrapper. Attributes on each property give the form label
 * and its place in the form, mark it for data-contract serialization and add a filterable grid
 * column. Two read-only properties resolve the related product and product variant through
 * LazyLink objects keyed by the UUIDs stored in ProductUUID and ProductVariantUUID on this same
 * item.
 */
using Elvavex.Utils;
using System.Runtime.Serialization;
using System.Web;
using System.ComponentModel.DataAnnotations;
using Kooboo.CMS.Common.Runtime.Dependency;
using System.Linq.Expressions;
using Elvavex.Models.Metadata;
using GridMvc.DataAnnotations;


namespace EvvoLio.Models.Contents
{
    /// <summary>
    /// Registers the class as an implementation of ElvavexContentWrapper under the key InvoiceItem
    /// with a transient life style, so each resolution by that key gives a new instance; the key
    /// matches the schema name passed to the base constructor.
    /// </summary>
    [Dependency(typeof(Elvavex.Models.Contents.ElvavexContentWrapper), Kooboo.CMS.Common.Runtime.Dependency.ComponentLifeStyle.Transient, Key = "InvoiceItem", Order = 1)]
    [DataContract, SchemaDisplay("InvoiceItem")]
    public class InvoiceItem : Elvavex.Models.Contents.ElvavexContentWrapper
    {
        #region Constructor

        /// <summary>
        /// Every other constructor chains here through this(), so the schema name InvoiceItem is
        /// always handed to the base before the repository or folder is assigned.
        /// </summary>
        public InvoiceItem()
            : base("InvoiceItem")
        {
        }
        
        public InvoiceItem(Kooboo.CMS.Content.Models.Repository repo)
            : this()
        {
            this.repository = repo;
        }

        /// <summary>
        /// repo is optional; when it is omitted, null is assigned to the repository field.
        /// </summary>
        public InvoiceItem(string folderName, Kooboo.CMS.Content.Models.Repository repo = null)
            : this()
        {
            this.FolderName = folderName;
            this.repository = repo;
        }

        #endregion

        #region default properties

        /// <summary>
        /// Declared first but given Order 120, the highest value here, so its Order rather than its
        /// position places it last among the labeled fields; the string key must stay equal to the
        /// stored field name, as in every property below.
        /// </summary>
        [Display(Name = "Sazba DPH", Order = 120, GroupName = "")]
        [DataMember]
        [GridColumn(Title = "Sazba DPH", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
        public virtual decimal? VatRate
        {
            get
            {
                return this.GetValue<decimal?>("VatRate");
            }
            set
            {
                this.SetValue("VatRate", value);
            }
        }

        [Display(Name = "Název produktu", Order = 10, GroupName = "")]
        [DataMember]
        [GridColumn(Title = "Název produktu", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string Title
        {
            get
            {
                return this.GetValue<string>("Title");
            }
            set
            {
                this.SetValue("Title", value);
            }
        }

        [Display(Name = "Doklad", Order = 20, GroupName = "")]
        [DataMember]
        [GridColumn(Title = "Doklad", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string InvoiceUUID
        {
            get
            {
                return this.GetValue<string>("InvoiceUUID");
            }
            set
            {
                this.SetValue("InvoiceUUID", value);
            }
        }

        [Display(Name = "Produkt", Order = 30, GroupName = "")]
        [DataMember]
        [GridColumn(Title = "Produkt", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string ProductUUID
        {
            get
            {
                return this.GetValue<string>("ProductUUID");
            }
            set
            {
                this.SetValue("ProductUUID", value);
            }
        }

        [Display(Name = "Varianta produktu", Order = 40, GroupName = "")]
        [DataMember]
        [GridColumn(Title = "Varianta produktu", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string ProductVariantUUID
        {
            get
            {
                return this.GetValue<string>("ProductVariantUUID");
            }
            set
            {
                this.SetValue("ProductVariantUUID", value);
            }
        }

        [Display(Name = "Kód produktu", Order = 50, GroupName = "")]
        [DataMember]
        [GridColumn(Title = "Kód produktu", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string Code
        {
            get
            {
                return this.GetValue<string>("Code");
            }
            set
            {
                this.SetValue("Code", value);
            }
        }

        [Display(Name = "EAN kód produktu", Order = 60, GroupName = "")]
        [DataMember]
        [GridColumn(Title = "EAN kód produktu", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string CodeEan
        {
            get
            {
                return this.GetValue<string>("CodeEan");
            }
            set
            {
                this.SetValue("CodeEan", value);
            }
        }

        /// <summary>
        /// Decimal rather than integer, so fractional quantities can be stored, and the nullable
        /// type lets the field hold no value; like every decimal? property here it uses the number
        /// filter widget, while string properties use the text filter.
        /// </summary>
        [Display(Name = "Množství", Order = 70, GroupName = "")]
        [DataMember]
        [GridColumn(Title = "Množství", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
        public virtual decimal? Amount
        {
            get
            {
                return this.GetValue<decimal?>("Amount");
            }
            set
            {
                this.SetValue("Amount", value);
            }
        }

        [Display(Name = "Měrná jednotka", Order = 80, GroupName = "")]
        [DataMember]
        [GridColumn(Title = "Měrná jednotka", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string Unit
        {
            get
            {
                return this.GetValue<string>("Unit");
            }
            set
            {
                this.SetValue("Unit", value);
            }
        }

        /// <summary>
        /// ItemPrice, ItemPriceWithVat and PriceTotal are each stored independently through
        /// SetValue; nothing in this class derives one from another or from VatRate and Amount, so
        /// whoever sets them must keep them consistent.
        /// </summary>
        [Display(Name = "Cena položky bez DPH", Order = 80, GroupName = "")]
        [DataMember]
        [GridColumn(Title = "Cena položky bez DPH", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
        public virtual decimal? ItemPrice
        {
            get
            {
                return this.GetValue<decimal?>("ItemPrice");
            }
            set
            {
                this.SetValue("ItemPrice", value);
            }
        }


        [Display(Name = "Cena položky s DPH", Order = 90, GroupName = "")]
        [DataMember]
        [GridColumn(Title = "Cena položky s DPH", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
        public virtual decimal? ItemPriceWithVat
        {
            get
            {
                return this.GetValue<decimal?>("ItemPriceWithVat");
            }
            set
            {
                this.SetValue("ItemPriceWithVat", value);
            }
        }



        [Display(Name = "Celková cena s DPH", Order = 100, GroupName = "")]
        [DataMember]
        [GridColumn(Title = "Celková cena s DPH", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
        public virtual decimal? PriceTotal
        {
            get
            {
                return this.GetValue<decimal?>("PriceTotal");
            }
            set
            {
                this.SetValue("PriceTotal", value);
            }
        }

        /// <summary>
        /// StoreAmount is a separate stored value on the line item; no code here reads or updates
        /// it when Amount changes.
        /// </summary>
        [Display(Name = "Stav skladu", Order = 110, GroupName = "")]
        [DataMember]
        [GridColumn(Title = "Stav skladu", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
        public virtual decimal? StoreAmount
        {
            get
            {
                return this.GetValue<decimal?>("StoreAmount");
            }
            set
            {
                this.SetValue("StoreAmount", value);
            }
        }
        #endregion

        #region LazyLoad properties


        /// <summary>
        /// Per-instance link whose selector returns the item's ProductUUID; the item itself is
        /// passed to GetValue on each read, so the selector is applied to the current instance.
        /// </summary>
        LazyLink<Product, InvoiceItem> product = new LazyLink<Product, InvoiceItem>(it => it.ProductUUID);
        /// <summary>
        /// Read-only: to point the line at another product, set ProductUUID.
        /// </summary>
        public Product Product
        {
            get
            {
                return product.GetValue(this);
            }
        }

        /// <summary>
        /// Same pattern as product, keyed by ProductVariantUUID.
        /// </summary>
        LazyLink<ProductVariant, InvoiceItem> productVariant = new LazyLink<ProductVariant, InvoiceItem>(it => it.ProductVariantUUID);
        public ProductVariant ProductVariant
        {
            get
            {
                return productVariant.GetValue(this);
            }
        }
                                        #endregion

        #region Default values

        /// <summary>
        /// Adds no defaults of its own and only runs the base initialisation, so a new item starts
        /// with the base class's defaults.
        /// </summary>
        protected override void initDefaultValues()
        {
            base.initDefaultValues();

        }

        #endregion
    }
}
