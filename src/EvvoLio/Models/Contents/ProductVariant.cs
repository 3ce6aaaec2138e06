/*
 * Wraps one product variant with its stock, availability, images and prices, and links it to two
 * Product records by UUID. The ProductUUID link is the product the variant belongs to. The
 * VariantProductUUID link is a product whose images and stock replace the variant's own when it is
 * set. Product and VariantProduct are held in LazyLink fields that init creates, both in the
 * constructor and after data-contract deserialization. Price and PriceWithVat each return the
 * stored value when present and otherwise compute it from the other using the product's VAT rate
 * or the shop default. Save writes the variant-product link before the variant itself.
 */
using Elvavex.Models.Contents;
using Elvavex.Models.Metadata;
using Elvavex.Utils;
using Elvavex.Helpers;
using EvvoLio.Services;
using GridMvc.DataAnnotations;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Web.Script.Serialization;

namespace EvvoLio.Models.Contents
{
    [Dependency(typeof(ElvavexContentWrapper), ComponentLifeStyle.Singleton, Key = "ProductVariant", Order = 1)]
    [DataContract]
    [SchemaDisplay("ProductVariant")]
    [MetadataType(typeof(EvvoLio.Models.Contents.ProductVariantMetadata))]
    public class ProductVariant : ElvavexContentWrapper
    {
        /// <summary>
        /// Every other constructor chains here, so init runs once for each instance that is
        /// constructed normally.
        /// </summary>
        public ProductVariant()
            : base("ProductVariant")
        {
            init();
        }

        public ProductVariant(Repository repo)
            : this()
        {
            this.repository = repo;
        }

        public ProductVariant(string folderName, Repository repo = null)
            : this()
        {
            this.FolderName = folderName;
            this.repository = repo;
        }

        /// <summary>
        /// Builds the two lazy links, each keyed by a UUID property read from this variant, and the
        /// lazy image query. It must run before Product, VariantProduct or Images is used, or those
        /// accessors dereference null fields.
        /// </summary>
        void init()
        {
            variantProduct = new LazyLink<Product, ProductVariant>(it => it.VariantProductUUID);
            product = new LazyLink<Product, ProductVariant>(it => it.ProductUUID);
            images = new LazyGet<List<GalleryImage>, ProductVariant>((par) =>
                (par.GetRepository() ?? Elvavex.Services.ServiceFactory.DataRepository.GetRepository("", false)).
                    GetQuery(string.Concat(par.FolderName, "~Images"), "GalleryImage").
                    WhereEquals("ParentUUID", par.UUID).Select<GalleryImage>()
            );
        }

        /// <summary>
        /// Stored as its integer value in the Availability field. Nevybrano (-1) is the only
        /// negative member, and every other member maps to a fixed non-negative number.
        /// </summary>
        public enum AvailabilityEnum
        {
            Nevybrano = -1,
            Skladem = 0,
            Do_tri_dnu = 3,
            Do_tydne = 7,
            Do_dvou_tydnu = 14,
            Do_mesice = 30,
            Vice_jak_mesic = 32,
            Na_dotaz = 60
        };

        /// <summary>
        /// Resolves Product from ProductUUID. The field is recreated by init and is not serialized.
        /// </summary>
        LazyLink<Product, ProductVariant> product;
        /// <summary>
        /// Resolves VariantProduct from VariantProductUUID. It is used by Images, StoreAmount and
        /// Save.
        /// </summary>
        LazyLink<Product, ProductVariant> variantProduct;

        [Display(Name = "Kód varianty", GroupName = "", Order = 10), DataMember]
        [GridColumn(Title = "Kód varianty", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string Code
        {
            get
            {
                return this.GetValue<string>("Code", default(string));
            }
            set
            {
                this.SetValue("Code", value);
            }
        }

        [Display(Name = "Ean", GroupName = "", Order = 20), DataMember]
        [GridColumn(Title = "Ean", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string CodeEan
        {
            get
            {
                return this.GetValue<string>("CodeEan", default(string));
            }
            set
            {
                this.SetValue("CodeEan", value);
            }
        }

        [Display(Name = "Název", GroupName = "", Order = 30), DataMember]
        [GridColumn(Title = "Název", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string Title
        {
            get
            {
                return this.GetValue<string>("Title", default(string));
            }
            set
            {
                this.SetValue("Title", value);
            }
        }

        [Display(Name = "Pořadí", GroupName = "", Order = 40), DataMember]
        [GridColumn(Title = "Pořadí", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
        public virtual int? Sequence
        {
            get
            {
                return this.GetValue<int?>("Sequence", default(int?));
            }
            set
            {
                this.SetValue("Sequence", value);
            }
        }

        [Display(Name = "ProductUUID", GroupName = "", Order = 50), DataMember]
        [GridColumn(Title = "ProductUUID", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string ProductUUID
        {
            get
            {
                return this.GetValue<string>("ProductUUID", default(string));
            }
            set
            {
                this.SetValue("ProductUUID", value);
            }
        }

        [Display(Name = "Obrázek", GroupName = "", Order = 60), DataMember]
        [GridColumn(Title = "Obrázek", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string Image
        {
            get
            {
                return this.GetValue<string>("Image", default(string));
            }
            set
            {
                this.SetValue("Image", value);
            }
        }

        /// <summary>
        /// Links to a separate product. When that product resolves, its images and stock take the
        /// place of this variant's own.
        /// </summary>
        [Display(Name = "VariantProductUUID", GroupName = "", Order = 80), DataMember]
        [GridColumn(Title = "VariantProductUUID", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string VariantProductUUID
        {
            get
            {
                return this.GetValue<string>("VariantProductUUID", default(string));
            }
            set
            {
                this.SetValue("VariantProductUUID", value);
            }
        }

        [Display(Name = "Množství na skladě", GroupName = "", Order = 90), DataMember]
        [GridColumn(Title = "Množství na skladě", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
        public virtual decimal? Amount
        {
            get
            {
                return this.GetValue<decimal?>("Amount", default(decimal?));
            }
            set
            {
                this.SetValue("Amount", value);
            }
        }

        [Display(Name = "Dostupnost", GroupName = "", Order = 230), DataMember]
        [GridColumn(Title = "Dostupnost", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
        public virtual int? Availability
        {
            get
            {
                return this.GetValue<int?>("Availability", default(int?));
            }
            set
            {
                this.SetValue("Availability", value);
            }
        }

        /// <summary>
        /// Shares the "Availability" field with the nullable int property above. The setter stores
        /// the enum's integer, so both views always agree.
        /// </summary>
        [GridHiddenColumn]
        public virtual AvailabilityEnum AvailabilityEnumValue
        {
            get
            {
                // Skladem (0) is passed as the fallback when the field has no value.
                return this.GetValue<AvailabilityEnum>("Availability", AvailabilityEnum.Skladem);
            }
            set
            {
                this.SetValue("Availability", (int)value);
            }
        }

        public virtual string AvailabilityEnumText
        {
            get
            {
                // Returns the member's name rather than a display label. For example, a stored 14
                // yields "Do_dvou_tydnu".
                return this.GetValue<AvailabilityEnum>("Availability", AvailabilityEnum.Skladem).ToString();
            }
        }


        [ScriptIgnore]
        public Product Product
        {
            get
            {
                // The lookup by ProductUUID is deferred to the LazyLink, which receives this
                // variant so it can read the UUID.
                return this.product.GetValue(this);
            }
            set
            {
                this.product.SetValue(value);
            }
        }

        /// <summary>
        /// Queries the folder named FolderName plus "~Images" for GalleryImage items whose
        /// ParentUUID equals this variant's UUID. When the variant has no repository, it falls back
        /// to the repository obtained from the service factory.
        /// </summary>
        LazyGet<List<GalleryImage>, ProductVariant> images;

        [Display(Name = "Images", GroupName = "Images")]
        [ScriptIgnore]
        public IEnumerable<GalleryImage> Images
        {
            get
            {
                // A linked variant product takes precedence, so this variant's own gallery is
                // queried only when VariantProduct is null.
                if (VariantProduct != null)
                    return VariantProduct.Images;
                return images.GetValue(this);
            }
        }

        [ScriptIgnore]
        public Product VariantProduct
        {
            get
            {
                return this.variantProduct.GetValue(this);
            }
            set
            {
                this.variantProduct.SetValue(value);
            }
        }

        [DataMember]
        public decimal? Price
        {
            get
            {
                // A stored net price is returned unchanged, even if it disagrees with a stored
                // PriceWithVat.
                var result = this.GetValue<decimal?>("Price", default(decimal?));

                if (result != null)
                {
                    return result;
                }

                // The rate is a fraction: the product's VatRate, or the shop default when the
                // product or its rate is missing, such as 0.21.
                var vat = Product?.VatRate ?? (decimal)ServiceFactory.ShopService.DefaultVatRate;

                result = GetValue<decimal?>("PriceWithVat", default(decimal?));

                // Derives the net price from the gross price. For example, 121 / (1 + 0.21) = 100.
                // When PriceWithVat is also null, the lifted decimal arithmetic yields null.
                return (result / (1 + vat));
            }
            set
            {
                this.SetValue("Price", value);
            }
        }

        [Display(Name = "Cena prodejní", GroupName = "", Order = 100), DataMember]
        [GridColumn(Title = "Cena prodejní", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
        public decimal? PriceWithVat
        {
            get
            {
                // Reads only the raw "Price" field as the fallback rather than the Price property,
                // so the two getters never call each other.
                var result = this.GetValue<decimal?>("PriceWithVat", default(decimal?));

                if (result != null)
                {
                    return result;
                }

                var vat = Product?.VatRate ?? (decimal)ServiceFactory.ShopService.DefaultVatRate;

                result = GetValue<decimal?>("Price", default(decimal?));

                // Derives the gross price from the net price. For example, 100 * (1 + 0.21) = 121.
                // A null Price gives null.
                return (result * (1 + vat));
            }
            set
            {
                this.SetValue("PriceWithVat", value);
            }
        }

        public double StoreAmount
        {
            get
            {
                // Takes the variant product's Amount when one is linked, otherwise this variant's
                // Amount. A null amount becomes 0, and the result is converted to double.
                return (double)((VariantProduct != null ? VariantProduct.Amount : Amount) ?? 0);
            }
        }

        /// <summary>
        /// Data-contract deserialization does not run constructors, so the lazy fields are
        /// rebuilt here. Without this, Product, VariantProduct and Images would dereference null.
        /// </summary>
        [OnDeserialized]
        public void OnDeserialize(StreamingContext context)
        {
            init();
        }

        public override void Save()
        {
            // The linked variant product is saved through its LazyLink before the variant's own
            // content is saved by the base.
            this.variantProduct.Save();

            base.Save();
        }

    }
}
