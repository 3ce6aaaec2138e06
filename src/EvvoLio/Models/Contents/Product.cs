/*
 * Maps a catalogue product, stored as a content item, onto typed properties that read and write
 * named fields through GetValue and SetValue. Linked content is loaded on demand by LazyGet
 * fields, each running a repository query keyed by this product's UUID: images, variants,
 * product-level prices, parameters, manufacturer, related products and all variants. Promotions
 * are kept as one delimited ProductAction string and parsed into ProductInAction objects. Prices
 * are stored either with or without VAT, and the other form is derived from VatRate. Save writes
 * the SEO record, then the product, then its images, variants and parameters.
 */
using Elvavex;
using Elvavex.Helpers;
using Elvavex.Models;
using Elvavex.Models.Metadata;
using Elvavex.Models.Contents;
using EvvoLio;
using EvvoLio.Models.Contents;
using EvvoLio.Services;
using Elvavex.Utils;
using GridMvc.DataAnnotations;
using Kooboo.CMS.Common.Runtime.Dependency;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Web;
using System.Web.Mvc;
using System.Collections.Generic;

namespace EvvoLio.Models.Contents
{
    /// <summary>
    /// Registers the class as a singleton ElvavexContentWrapper under the key "Product", which
    /// matches the schema name passed to the base constructor.
    /// </summary>
    [Dependency(typeof(ElvavexContentWrapper), ComponentLifeStyle.Singleton, Key = "Product", Order = 1)]
	[DataContract]
	[SchemaDisplay("Product")]

	[ProductDisplay(Order=10)]
	[MetadataType(typeof(ProductMetadata))]
	public class Product : ElvavexContentWrapper, ISeoSetter
	{
		/// <summary>
		/// The stored Availability field holds one of these integer values, for example Do_tydne is
		/// 7 and Na_dotaz is 60.
		/// </summary>
		public enum AvailabilityEnum{
			Nevybrano = -1,
			Skladem = 0,
			Do_tri_dnu = 3,
			Do_tydne = 7,
			Do_dvou_tydnu = 14,
			Do_mesice = 30,
			Vice_jak_mesic = 32,
			Na_dotaz = 60
		}

		/// <summary>
		/// One entry of the ProductAction string, written by ToString as "Name=Order".
		/// </summary>
		public class ProductInAction{

			public string Name{ get; set; }
			public int Order{ get; set; }

			public ProductInAction(){
				Name = "";
				Order = 0;
			}

			/// <summary>
			/// Parses one entry: "sale=5" gives Name "sale" and Order 5, while "sale" gives Name
			/// "sale" and Order 0.
			/// </summary>
			public ProductInAction(string src){
				Order = 0;
				// Only the first two parts of the split are used, so "a=1=2" still gives Name "a"
				// and Order 1.
				if (src.Contains("=")){
					var args = src.Split('=');
					Name = args[0];
					// ChangeTypeWithoutError is given 0 as its fallback when the text after '=' is
					// not a number.
					Order = args[1].ChangeTypeWithoutError(0);
				}else{
					Name = src;
				}
			}

			/// <summary>
			/// Gives the form the constructor parses, so an entry survives being written out and
			/// read back.
			/// </summary>
			public override string ToString(){
				return Name + "=" + Order;
			}
		}

		/// <summary>
		/// A null folder override makes the matching folder property fall back to a name derived
		/// from FolderName.
		/// </summary>
		private string	_imagesFolder = null;
		private string	_variantsFolder = null;
		private string	_pricesFolder = null;
		private string	_parametersFolder = null;
		
		/// <summary>
		/// Variants are found by schema and ProductUUID across the repository, not within
		/// VariantsFolder.
		/// </summary>
		protected LazyGet<List<ProductVariant>, Product> variants = new LazyGet<List<ProductVariant>, Product>(par => TextContentHelper.Select<ProductVariant>(RepositoryHelper.GetQueryForSchema(TextContentHelper.GetRepository(par), "ProductVariant").WhereEquals("ProductUUID", par.UUID)));		
		/// <summary>
		/// The lambda reads ImagesFolder each time it runs and matches images on ParentUUID rather
		/// than ProductUUID.
		/// </summary>
		protected LazyGet<List<GalleryImage>, Product> images = new LazyGet<List<GalleryImage>, Product>(par => TextContentHelper.Select<GalleryImage>(RepositoryHelper.GetQuery(TextContentHelper.GetRepository(par), par.ImagesFolder, "GalleryImage").WhereEquals("ParentUUID", par.UUID)));
		/// <summary>
		/// Resolves the manufacturer by the UUID stored in ManufacturerUUID.
		/// </summary>
		protected LazyGet<Manufacturer, Product> manufacturer = new LazyGet<Manufacturer, Product>(par => RepositoryHelper.GetObject<Manufacturer>(TextContentHelper.GetRepository(par), par.ManufacturerUUID));
		/// <summary>
		/// Only prices with an empty ProductVariantUUID are loaded, so prices that belong to a
		/// single variant are left out.
		/// </summary>
		protected LazyGet<List<ProductPrice>, Product> prices = new LazyGet<List<ProductPrice>, Product>(par => TextContentHelper.Select<ProductPrice>(RepositoryHelper.GetQuery(TextContentHelper.GetRepository(par), par.PricesFolder, "ProductPrice").WhereIsNullOrEmpty("ProductVariantUUID").WhereEquals("ProductUUID", par.UUID)));		
		protected LazyGet<List<ProductParameter>, Product> parameters = new LazyGet<List<ProductParameter>, Product>(par => TextContentHelper.Select<ProductParameter>(RepositoryHelper.GetQuery(TextContentHelper.GetRepository(par), par.ParametersFolder, "ProductParameter").WhereEquals("ProductUUID", par.UUID)));
		/// <summary>
		/// The variants are copied into a list with ToList.
		/// </summary>
		protected LazyGet<IEnumerable<Product>, Product> allProductVariants = new LazyGet<IEnumerable<Product>, Product>(par => ServiceFactory.CatalogService.GetAllProductVariants(par).ToList());

		/// <summary>
		/// Related products come from the "related-products" category of this item within its
		/// folder.
		/// </summary>
		protected LazyGet<List<Product>, Product> relatedProducts = new LazyGet<List<Product>, Product>(par => par.GetCategories<Product>(par.FolderName, "related-products").ToList());

		// ProductAction
		private LazyGet<List<ProductInAction>, Product> actions = new LazyGet<List<ProductInAction>, Product>(par => (par.ProductAction??"").Split(new []{'|'},StringSplitOptions.RemoveEmptyEntries).Select(it => new ProductInAction(it)).ToList());

		/// <summary>
		/// Holds SEO changes until Save writes them and stores the resulting UUID in SeoUUID.
		/// </summary>
		private SeoWrapper seo = new SeoWrapper();

		/// <summary>
		/// Every constructor chains here, so init runs before the other constructors set the
		/// repository or FolderName.
		/// </summary>
		public Product() : base("Product") { init(); }
		public Product(Kooboo.CMS.Content.Models.Repository repo) : this() { repository = repo; }
		public Product(string folderName, Kooboo.CMS.Content.Models.Repository repo = null) : this() {
			FolderName = folderName;
			repository = repo;
		}

		/// <summary>
		/// Fills in defaults from the default site configuration and creates the helper objects
		/// bound to this product.
		/// </summary>
		private void init(){
			var siteService = ServiceFactory.ShopService.GetDefaultSiteService();
			
			// A stored VatRate is kept; the site default is written only when the field is
			// missing.
			if (GetValue<object>("VatRate",null) == null)
				SetValue("VatRate", (decimal)siteService.DefaultVatRate);

			VatPrice = new ProductVatPrice(this, siteService.DefaultPriceType);
			UserRating = new ProductUserRating(this); 
		}


		[DataMember]
		[Display(Name = "Název", Order = 10, GroupName = "")]
		[GridColumn(Title = "Název", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string Title{
			get{
				return GetValue<string>("Title", null);
			}
			set{
				SetValue("Title", value);
			}
		}

		[DataMember]
		[Display(Name = "Kód", Order = 20, GroupName = "")]
		[GridColumn(Title = "Kód", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string Code{
			get{
				return GetValue<string>("Code", null);
			}
			set{
				SetValue("Code", value);
			}
		}

		[DataMember]
		[Display(Name = "EAN kód", Order = 30, GroupName = "")]
		[GridColumn(Title = "EAN kód", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string CodeEan{
			get{
				return GetValue<string>("CodeEan", null);
			}
			set{
				SetValue("CodeEan", value);
			}
		}

		[DataMember]
		[Display(Name = "Pozice", Order = 40, GroupName = "")]
		[GridColumn(Title = "Pozice", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
		public virtual int? Sequence{
			get{
				return GetValue<int?>("Sequence", null);
			}
			set{
				SetValue("Sequence", value);
			}
		}

		[DataMember]
		[Display(Name = "Krátký text", Order = 50, GroupName = "")]
		[GridColumn(Title = "Krátký text", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string ShortText{
			get{
				return GetValue<string>("ShortText", null);
			}
			set{
				SetValue("ShortText", value);
			}
		}

		[DataMember]
		[Display(Name = "Text", Order = 60, GroupName = "")]
		[GridColumn(Title = "Text", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string Text{
			get{
				return GetValue<string>("Text", null);
			}
			set{
				SetValue("Text", value);
			}
		}

		[DataMember]
		[Display(Name = "Obrázek", Order = 70, GroupName = "")]
		[GridColumn(Title = "Obrázek", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string Image{
			get{
				return GetValue<string>("Image", null);
			}
			set{
				SetValue("Image", value);
			}
		}

		[DataMember]
		[Display(Name = "Běžná cena", Order = 90, GroupName = "")]
		[GridColumn(Title = "Běžná cena", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
		public virtual decimal? CommonPrice{
			get{
				return GetValue<decimal?>("CommonPrice", null);
			}
			set{
				SetValue("CommonPrice", value);
			}
		}

		[DataMember]
		[Display(Name = "Nákupní cena", Order = 100, GroupName = "")]
		[GridColumn(Title = "Nákupní cena", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
		public virtual decimal? BuyPrice{
			get{
				return GetValue<decimal?>("BuyPrice", null);
			}
			set{
				SetValue("BuyPrice", value);
			}
		}

		[DataMember]
		[Display(Name = "Množství na skladě", Order = 110, GroupName = "")]
		[GridColumn(Title = "Množství na skladě", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
		public virtual decimal? Amount{
			get{
				return GetValue<decimal?>("Amount", null);
			}
			set{
				SetValue("Amount", value);
			}
		}

		[DataMember]
		[Display(Name = "Interní poznámky", Order = 120, GroupName = "")]
		[GridColumn(Title = "Interní poznámky", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string Notes{
			get{
				return GetValue<string>("Notes", null);
			}
			set{
				SetValue("Notes", value);
			}
		}

		[DataMember]
		[Display(Name = "Kategorie stromu", Order = 130, GroupName = "")]
		[GridColumn(Title = "Kategorie stromu", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string TreeUUID{
			get{
				return GetValue<string>("TreeUUID", null);
			}
			set{
				SetValue("TreeUUID", value);
			}
		}

		[DataMember]
		[Display(Name = "SeoUUID", Order = 140, GroupName = "")]
		[GridColumn(Title = "SeoUUID", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string SeoUUID{
			get{
				return GetValue<string>("SeoUUID", null);
			}
			set{
				SetValue("SeoUUID", value);
			}
		}

		[DataMember]
		[Display(Name = "PriceDefinition", Order = 150, GroupName = "")]
		[GridColumn(Title = "PriceDefinition", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string PriceDefinition{
			get{
				return GetValue<string>("PriceDefinition", null);
			}
			set{
				SetValue("PriceDefinition", value);
			}
		}

		[DataMember]
		[Display(Name = "ProductAction", Order = 160, GroupName = "")]
		[GridColumn(Title = "ProductAction", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string ProductAction{
			get{
				return GetValue<string>("ProductAction", null);
			}
			set{
				SetValue("ProductAction", value);
			}
		}

		[DataMember]
		[Display(Name = "Kategorie Heureka.cz", Order = 170, GroupName = "")]
		[GridColumn(Title = "Kategorie Heureka.cz", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string HeurekaTree{
			get{
				return GetValue<string>("HeurekaTree", null);
			}
			set{
				SetValue("HeurekaTree", value);
			}
		}

		[DataMember]
		[Display(Name = "Kategorie Zbozi.cz", Order = 170, GroupName = "")]
		[GridColumn(Title = "Kategorie Zbozi.cz", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string ZboziTree{
			get{
				return GetValue<string>("ZboziTree", null);
			}
			set{
				SetValue("ZboziTree", value);
			}
		}

		[DataMember]
		[Display(Name = "ManufacturerUUID", Order = 180, GroupName = "")]
		[GridColumn(Title = "ManufacturerUUID", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string ManufacturerUUID{
			get{
				return GetValue<string>("ManufacturerUUID", null);
			}
			set{
				SetValue("ManufacturerUUID", value);
			}
		}

		[DataMember]
		[Display(Name = "VatRate", Order = 200, GroupName = "")]
		[GridColumn(Title = "VatRate", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
		public virtual decimal? VatRate{
			get{
				return GetValue<decimal?>("VatRate", null);
			}
			set{
				SetValue("VatRate", value);
			}
		}

		[DataMember]
		[Display(Name = "UserRateCount", Order = 220, GroupName = "")]
		[GridColumn(Title = "UserRateCount", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
		public virtual decimal? UserRateCount{
			get{
				return GetValue<decimal?>("UserRateCount", null);
			}
			set{
				SetValue("UserRateCount", value);
			}
		}

		[DataMember]
		[Display(Name = "UserRate", Order = 220, GroupName = "")]
		[GridColumn(Title = "UserRate", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
		public virtual decimal? UserRate{
			get{
				return GetValue<decimal?>("UserRate", null);
			}
			set{
				SetValue("UserRate", value);
			}
		}

		[DataMember]
		[Display(Name = "Dostupnost", Order = 230, GroupName = "")]
		[GridColumn(Title = "Dostupnost", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
		public virtual int? Availability{
			get{
				return GetValue<int?>("Availability", null);
			}
			set{
				SetValue("Availability", value);
			}
		}

		/// <summary>
		/// Reads and writes the same Availability field as the int property and falls back to
		/// Skladem (0) when it is missing.
		/// </summary>
		[GridHiddenColumn]
		public virtual AvailabilityEnum AvailabilityEnumValue{
			get{
				return GetValue<AvailabilityEnum>("Availability",AvailabilityEnum.Skladem);
			}
			set{
				SetValue("Availability", (int)value);
			}
		}

		/// <summary>
		/// Gives the enum member name as text, with the same Skladem fallback.
		/// </summary>
		public virtual string AvailabilityEnumText{
			get{
				return GetValue<AvailabilityEnum>("Availability",AvailabilityEnum.Skladem).ToString();
			}
		}

		public string ImagesFolder{
			// With FolderName "products" and no override this returns "products~Images"; the three
			// properties below follow the same pattern.
			get { return _imagesFolder ?? FolderName + "~Images"; }
			set { _imagesFolder = value; }
		}

		public string VariantsFolder{
			get { return _variantsFolder ?? FolderName + "~Variants"; }
			set { _variantsFolder = value; }
		}

		public string PricesFolder{
			get { return _pricesFolder ?? FolderName + "~Prices"; }
			set { _pricesFolder = value; }
		}

		public string ParametersFolder{
			get { return _parametersFolder ?? FolderName + "~Parameters"; }
			set { _parametersFolder = value; }
		}

		public virtual List<Product> RelatedProducts{
			get { return relatedProducts.GetValue(this); }
		}

		public virtual List<ProductVariant> Variants{
			get { return variants.GetValue(this); }
			set{ variants.SetValue(value); }
		}

		public virtual IEnumerable<Product> AllProductVariants{
			get{ return allProductVariants.GetValue(this); }
		}

		/// <summary>
		/// True only when AllProductVariants has at least two entries.
		/// </summary>
		public bool ExistVariants{
			get { return AllProductVariants.Count() > 1; }
		}

		public List<GalleryImage> Images{
			get{
				var value = images.GetValue(this);
				// For a dummy product with no images, an empty list is stored through the setter,
				// so later reads and Save see the same list.
				if (IsDummy && value == null)
					Images = value = new List<GalleryImage>();
				
				return value;
			}
			set{
				images.SetValue(value);
			}
		}

		public List<ProductParameter> Parameters{
			get{
				var value = parameters.GetValue(this);
				if (IsDummy && value == null)
					Parameters = value = new List<ProductParameter>();
				return value;
			}
			set{
				parameters.SetValue(value);
			}
		}

		/// <summary>
		/// The setter needs a non-null value, because it copies value.UUID into ManufacturerUUID so
		/// the link is stored with the product.
		/// </summary>
		public Manufacturer Manufacturer{
			get { return manufacturer.GetValue(this); }
			set{
				manufacturer.SetValue(value);
				ManufacturerUUID = value.UUID;
			}
		}

		/// <summary>
		/// The getter parses ProductAction split on '|' with empty entries dropped, and a null
		/// field gives an empty list.
		/// </summary>
		public List<ProductInAction> Actions{
			get { return actions.GetValue(this); }
			set{
				actions.SetValue(value);
				// Writes the new list straight back into the ProductAction field.
				updateAction();
			}
		}

		/// <summary>
		/// Serialises the action list into ProductAction; ["sale=5", "new=0"] becomes
		/// "sale=5|new=0|", and the trailing '|' is dropped again on parse.
		/// </summary>
		private void updateAction(){
			var value = actions.GetValue(this);
			if (value == null || value.Count == 0) ProductAction = "";
			else ProductAction = value.Select(it => it.ToString()).Join("|") + "|";
		}

		/// <summary>
		/// Names are compared exactly and case-sensitively, and an empty name never matches.
		/// </summary>
		public bool HasAction(string actionName){
			if (string.IsNullOrEmpty(actionName)) return false;
			return Actions.Any(it => it.Name == actionName);
		}

		/// <summary>
		/// Returns the order of the first entry with this name, and 0 when the name is empty or not
		/// found.
		/// </summary>
		public int GetActionOrder(string actionName){
			if (string.IsNullOrEmpty(actionName)) return 0;
			var action = Actions.FirstOrDefault(it => it.Name == actionName);
			if (action == null) return 0;
			return action.Order;
		}

		/// <summary>
		/// A stored PriceWithVat wins over a stored Price; the net price is then derived from it.
		/// </summary>
		[DataMember]
		public decimal? Price{
			get{
				// The local VatRate shadows the property and falls back to the shop default when
				// the product has none.
				var VatRate = this.VatRate ?? (decimal)ServiceFactory.ShopService.DefaultVatRate;
				// With PriceWithVat 121 and VatRate 0.21 the result is 121 / 1.21 = 100.
				var priceWithVat = GetValue<decimal?>("PriceWithVat");
				if (priceWithVat != null)
					return priceWithVat / (1 + VatRate);
				else
					return GetValue<decimal?>("Price");
			}
			set{
				SetValue("Price", value);
			}
		}

		[DataMember]
		public decimal? PriceWithVat{
			// Returns the stored gross price if there is one; otherwise it derives the price from
			// the net Price, for example 100 * (1 + 0.21) = 121, and gives null when neither is
			// stored.
			get{
				var priceWithVat = GetValue<decimal?>("PriceWithVat");
				if (priceWithVat != null) return priceWithVat;

				var VatRate = this.VatRate ?? (decimal)ServiceFactory.ShopService.DefaultVatRate;
				var price = GetValue<decimal?>("Price");
				if (price != null)
					return price * (1+VatRate);
				else
					return priceWithVat;
			}
			set{
				SetValue("PriceWithVat", value);
			}
		}

		public ProductVatPrice VatPrice{ get; set; }

		/// <summary>
		/// With definedOnly, only parameters whose definition exists and is published are kept;
		/// otherwise all linked parameters are returned.
		/// </summary>
		public IEnumerable<ProductParameter> GetParameters(bool definedOnly = true){
			var parameters = Parameters.AsEnumerable();
			if (definedOnly) parameters = parameters.Where( it => it.IsParameterAllowed );
			return parameters;
		}

		public ProductUserRating UserRating{ get; set; }

		/// <summary>
		/// The order matters: the SEO UUID and the action string must be written to fields before
		/// base.Save stores them, and the linked items are saved after the product.
		/// </summary>
		public override void Save(Kooboo.CMS.Content.Models.Repository saveToRepository){
			// The SEO record is saved to the repository field rather than saveToRepository, and
			// the old SeoUUID is kept when seo.Save returns null.
			SeoUUID = seo.Save(repository, FolderName) ?? SeoUUID;
			// Picks up changes made directly to the list returned by Actions, which do not go
			// through its setter.
			updateAction();
			base.Save(saveToRepository);

			// Prices and the manufacturer are not saved here; only images, variants and parameters
			// are written to their folders.
			saveLazy(images, ImagesFolder, true);
			saveLazy(variants, VariantsFolder, true, "ProductUUID");
			saveLazy(parameters, ParametersFolder, true, "ProductUUID");
		}

		

		public virtual Seo Seo{
			// Never returns null: an empty Seo is returned when no record is found for SeoUUID.
			get { return seo.GetSeo(repository, SeoUUID) ?? new Seo(); }
			set { seo.SetSeo(value);}
		}

		/// <summary>
		/// Yields an og:image meta tag only when Image is set and the image service returns a
		/// non-empty URL for a 1200 by 630 copy.
		/// </summary>
		public virtual IEnumerable<MetaTag> GetMoreTags(){
			if (!string.IsNullOrEmpty(Image)){
				var url = Elvavex.Services.ServiceFactory.ImageService.GetCachedImageUrl(Image, 1200, 630);
				if (!string.IsNullOrEmpty(url))
					yield return new MetaTag("meta", "property", "content", "og:image", url);
			}
		}
	}
}
