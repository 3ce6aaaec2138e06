/*
 * Stores one price for a product or a product variant within a price category. Each property reads
 * and writes the content field of the same name through the base wrapper's GetValue and SetValue.
 * The Dependency attribute registers the class as a singleton ElvavexContentWrapper under the key
 * "ProductPrice". All constructors chain to the parameterless one, so the schema name
 * "ProductPrice" always reaches the base before a folder or repository is assigned. Price,
 * PriceCategoryUUID, ProductUUID and ProductVariantUUID are shown in the grid with number or text
 * filters.
 */
using System.Runtime.Serialization;
using Elvavex.Models.Metadata;
using Elvavex.Models.Contents;
using Elvavex.Utils;
using System.ComponentModel.DataAnnotations;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Content.Models;
using Elvavex.Services;
using Elvavex.Helpers;
using GridMvc.DataAnnotations;

namespace EvvoLio.Models.Contents
{
    [Dependency(typeof(ElvavexContentWrapper), ComponentLifeStyle.Singleton, Key = "ProductPrice", Order = 1)]
    [DataContract]
    [SchemaDisplay("ProductPrice")]
    public class ProductPrice : ElvavexContentWrapper
    {
        public ProductPrice()
            : base("ProductPrice")
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the schema name is set before the
        /// repository field.
        /// </summary>
        public ProductPrice(Repository repo)
            : this()
        {
            this.repository = repo;
        }

        /// <summary>
        /// The repository is optional here, so a price can be bound to a folder while its
        /// repository stays null.
        /// </summary>
        public ProductPrice(string folderName, Repository repo = null)
            : this()
        {
            this.FolderName = folderName;
            this.repository = repo;
        }


        [Display(Name = "Price", GroupName = "", Order = 10), DataMember]
        [GridColumn(Title = "Price", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
        public virtual decimal Price
        {
            get
            {
                // A missing Price is requested with 0 as the fallback, since the property type is
                // a non-nullable decimal.
                return this.GetValue<decimal>("Price", default(decimal));
            }
            set
            {
                this.SetValue("Price", value);
            }
        }

        [Display(Name = "PriceCategoryUUID", GroupName = "", Order = 20), DataMember]
        [GridColumn(Title = "PriceCategoryUUID", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string PriceCategoryUUID
        {
            get
            {
                return this.GetValue<string>("PriceCategoryUUID", default(string));
            }
            set
            {
                this.SetValue("PriceCategoryUUID", value);
            }
        }

        [Display(Name = "ProductUUID", GroupName = "", Order = 30), DataMember]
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

        [Display(Name = "ProductVariantUUID", GroupName = "", Order = 40), DataMember]
        [GridColumn(Title = "ProductVariantUUID", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string ProductVariantUUID
        {
            get
            {
                return this.GetValue<string>("ProductVariantUUID", default(string));
            }
            set
            {
                this.SetValue("ProductVariantUUID", value);
            }
        }
    }
}
