/*
 * Links a product to a parameter definition by their two UUIDs and holds the product's value for
 * that parameter. Product and Parameter are resolved on demand from those UUIDs through LazyGet
 * repository lookups. Title, Unit, ParameterType and IsParameterAllowed read from the resolved
 * definition and fall back to null, Invalid or false when it cannot be found.
 * Product.GetParameters uses IsParameterAllowed to keep only published definitions.
 */
using Elvavex;
using Elvavex.Helpers;
using Elvavex.Models;
using Elvavex.Models.Metadata;
using Elvavex.Services;
using Elvavex.Models.Contents;
using EvvoLio;
using EvvoLio.Models.Contents;
using EvvoLio.Services;
using Elvavex.Utils;
using GridMvc.DataAnnotations;
using Kooboo.CMS.Common.Runtime.Dependency;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace EvvoLio.Models.Contents
{
    [Dependency(typeof(ElvavexContentWrapper), ComponentLifeStyle.Singleton, Key = "ProductParameter", Order = 1)]
	[DataContract]
	[SchemaDisplay("ProductParameter")]
	public class ProductParameter : ElvavexContentWrapper
	{
		/// <summary>
		/// Resolves the owning product by ProductUUID, which is also the field Product's queries
		/// and Save use to find these items.
		/// </summary>
		LazyGet<Product, ProductParameter> product = new LazyGet<Product, ProductParameter>(par => RepositoryHelper.GetObject<Product>(TextContentHelper.GetRepository(par), par.ProductUUID));
		LazyGet<Elvavex.Models.Contents.Parameter, ProductParameter> parameter = new LazyGet<Elvavex.Models.Contents.Parameter, ProductParameter>(par => RepositoryHelper.GetObject<Elvavex.Models.Contents.Parameter>(TextContentHelper.GetRepository(par), par.ParameterUUID));

		public ProductParameter() : base("ProductParameter") { }
		public ProductParameter(Kooboo.CMS.Content.Models.Repository repo) : this() { repository = repo; }
		public ProductParameter(string folderName, Kooboo.CMS.Content.Models.Repository repo = null) : this()
		{
			FolderName = folderName;
			repository = repo;
		}


		[DataMember]
		[Display(Name = "Value", Order = 10, GroupName = "")]
		[GridColumn(Title = "Value", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string Value{
			get{
				return GetValue<string>("Value", null);
			}
			set{
				SetValue("Value", value);
			}
		}

		[DataMember]
		[Display(Name = "ProductUUID", Order = 20, GroupName = "")]
		[GridColumn(Title = "ProductUUID", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string ProductUUID{
			get{
				return GetValue<string>("ProductUUID", null);
			}
			set{
				SetValue("ProductUUID", value);
			}
		}

		[DataMember]
		[Display(Name = "ParameterUUID", Order = 30, GroupName = "")]
		[GridColumn(Title = "ParameterUUID", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string ParameterUUID{
			get{
				return GetValue<string>("ParameterUUID", null);
			}
			set{
				SetValue("ParameterUUID", value);
			}
		}

		/// <summary>
		/// ScriptIgnore keeps these resolved objects out of JavaScriptSerializer output, which
		/// keeps the serialised item small.
		/// </summary>
		[ScriptIgnore]
		public  Elvavex.Models.Contents.Parameter Parameter{
			get{ return parameter.GetValue(this); }
			set{ parameter.SetValue(value); }
		}

		[ScriptIgnore]
		public Product Product{
			get{ return product.GetValue(this); }
			set{ product.SetValue(value); }
		}

		/// <summary>
		/// True only when the definition exists and is published.
		/// </summary>
		public bool IsParameterAllowed { get { return Parameter != null && Parameter.Published; }}
		public string Title { get { return Parameter == null ? null : Parameter.Title; }}
		public string Unit { get { return Parameter == null ? null : Parameter.Unit; }}

		/// <summary>
		/// Gives Invalid when the definition cannot be resolved, so callers can branch on the type
		/// without a null check.
		/// </summary>
		public Elvavex.Models.Contents.Parameter.TypeEnum ParameterType {get{ return Parameter == null ? Elvavex.Models.Contents.Parameter.TypeEnum.Invalid : Parameter.TypeEnumValue; }}
	}
}
