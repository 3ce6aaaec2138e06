/*
 * Declares how product fields are edited and shown: group, control type, editor hint, data source
 * and grid column. Field groups use the names declared by ProductDisplayAttribute, such as Seo,
 * Texts, Images, Variants, Prices and Parameters. Several fields are filled through autocomplete
 * sources, including category tree, manufacturer and two external trees.
 */
using EvvoLio.Models.Contents;
using Elvavex.Cms.Grid2;
using Elvavex.Models.Contents;
using Elvavex.Models.DataSources;
using Elvavex.Models.Metadata;
using Elvavex.Utils;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace EvvoLio.Models.Contents
{
    public class ProductMetadata
    {
        [FieldDisplay(ControlType = "Hidden", GroupName = "Seo")]
        public string SeoUUID { get; set; }

        /// <summary>
        /// Autocomplete over Tree content by Title, with ParentUUID giving the parent. In the grid,
        /// the column is sortable and rendered through the data source item column.
        /// </summary>
        [FieldDisplay(Name = "Kategorie", ControlType = "Dynamic", Priority = 100)]
        [UIHint("FieldAutoComplete")]
        [DataSourceWithParams(typeof(ElvavexContentDatasource), "TypeName=Tree;AutocompleteField=Title;ParentTreeProperty=ParentUUID")]
        [Kooboo.Web.Mvc.Grid2.Design.GridColumn(GridColumnType = typeof(Kooboo.CMS.Web.Grid2.SortableGridColumn), GridItemColumnType = typeof(Elvavex.Cms.Grid2.DataSourceWithParamsItemColumn))]
        public string TreeUUID { get; set; }

        [FieldDisplay(ControlType = "Dynamic")]
        [UIHint("FieldAutoComplete")]
        [DataSourceWithParams(typeof(HeurekaTreeSource), "")]
        public string HeurekaTree { get; set; }

        [FieldDisplay(ControlType = "Dynamic")]
        [UIHint("FieldAutoComplete")]
        [DataSourceWithParams(typeof(ZboziTreeSource), "")]
        public string ZboziTree { get; set; }

        [FieldDisplay(GroupName = "Seo", ControlType = "TextBox")]
        public string UserKey { get; set; }

        /// <summary>
        /// An empty name leaves the editor unlabeled, so the "Seo" editor renders the whole value
        /// inside the Seo group. The same pattern is used for Images and Variants.
        /// </summary>
        [FieldDisplay(Name = "", GroupName = "Seo", ControlType = "Dynamic")]
        [UIHint("Seo")]
        public Seo Seo { get; set; }

        [FieldDisplay(GroupName = "Texts")]
        public string Text { get; set; }

        [FieldDisplay(GroupName = "Texts")]
        public string ShortText { get; set; }

        [FieldDisplay(GroupName = "Texts")]
        public string Notes { get; set; }

        [FieldDisplay(Name = "", GroupName = "Images", ControlType = "Dynamic")]
        [UIHint("GalleryImageList")]
        public List<GalleryImage> Images { get; set; }

        /// <summary>
        /// Variants are edited in the "ProductVariants" editor. Each variant's prices fall back to
        /// this product's VatRate.
        /// </summary>
        [FieldDisplay(Name = "", GroupName = "Variants", ControlType = "Dynamic")]
        [UIHint("ProductVariants")]
        public virtual List<ProductVariant> Variants { get; set; }

        /// <summary>
        /// Price and PriceWithVat are read-only here, and ProductDisplayAttribute also drops them
        /// from the schema columns.
        /// </summary>
        [FieldDisplay(GroupName = "Prices", Editable = false, ControlType = "Dynamic")]
        public decimal? Price { get; set; }

        [FieldDisplay(GroupName = "Prices")]
        public decimal? BuyPrice { get; set; }

        [FieldDisplay(GroupName = "Prices")]
        public decimal? Amount { get; set; }

        [FieldDisplay(GroupName = "Prices", Editable = false, ControlType = "Dynamic")]
        [GridMvc.DataAnnotations.GridColumn(Title = "Cena prodejní", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
        public decimal? PriceWithVat { get; set; }


        [FieldDisplay(GroupName = "Prices")]
        public decimal? CommonPrice { get; set; }

        /// <summary>
        /// Autocomplete over Manufacturer items in the Manufacturers folder, matched by Name.
        /// </summary>
        [FieldDisplay(ControlType = "Dynamic", Priority = 100)]
        [UIHint("FieldAutoComplete")]
        [DataSourceWithParams(typeof(ElvavexContentDatasource), "FolderName=Manufacturers;TypeName=Manufacturer;AutocompleteField=Name")]
        public string ManufacturerUUID { get; set; }

        [FieldDisplay(Name = "Štítky", Order = 100, ControlType = "Dynamic", Priority = 100)]
        [UIHint("ProductAction")]
        public List<Product.ProductInAction> Actions { get; set; }

        [FieldDisplay(GroupName = "Parameters", Order = 101, ControlType = "Dynamic", Priority = 100)]
        [UIHint("ProductParameters")]
        public List<ProductParameter> Parameters { get; set; }

        /// <summary>
        /// Edited in the "VatPrice" editor at order 200 in the Prices group.
        /// </summary>
        [FieldDisplay(GroupName = "Prices", Order = 200, ControlType = "Dynamic", Priority = 100)]
        [UIHint("VatPrice")]
        public ProductVatPrice VatPrice { get; set; }

        [FieldDisplay(Editable = false)]
        public string ProductAction { get; set; }

        /// <summary>
        /// Read-only here. ProductVariant uses this rate, as a fraction, to convert between net
        /// and gross prices.
        /// </summary>
        [FieldDisplay(Editable = false)]
        public decimal? VatRate { get; set; }
    }
}
