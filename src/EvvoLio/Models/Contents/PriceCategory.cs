/*
 * Wraps a customer price category stored as CMS content and exposes its title and discount as
 * named fields through the base class's GetValue and SetValue. The constructors bind it to the
 * PriceCategory schema and can also set a folder and repository.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Kooboo.CMS.Common.Runtime.Dependency;
using Elvavex.Models.Contents;
using Kooboo.CMS.Content.Models;
using Elvavex.Models.Metadata;
using System.Web.Mvc;

namespace EvvoLio.Models.Contents
{
    /// <summary>
    /// Registered as a transient component under the key PriceCategory, the same name the
    /// parameterless constructor passes as the schema.
    /// </summary>
    [Dependency(typeof(ElvavexContentWrapper), ComponentLifeStyle.Transient, Key = "PriceCategory", Order = 1)]
    [DataContract]
    [SchemaDisplay("PriceCategory")]
    public class PriceCategory : ElvavexContentWrapper
    {
        public PriceCategory()
            : base("PriceCategory", null)
        {

        }

        public PriceCategory(Repository repo)
            : this()
        {
            repository = repo;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the schema is bound before FolderName
        /// and repository are set.
        /// </summary>
        public PriceCategory(string folderName, Repository repo = null)
            : this()
        {
            FolderName = folderName;
            repository = repo;
        }


        [DataMember]
        [Display(Name="Title", Order=10, GroupName="")]
        [GridMvc.DataAnnotations.GridColumn(Title="Title", FilterEnabled=true, FilterWidgetType="TextFilterWidget")]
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
        /// Discount is non-nullable, unlike the numbers in OrderItem. A category with no stored
        /// value reads as 0 through default(decimal), so callers cannot tell a missing discount
        /// from a zero one.
        /// </summary>
        [DataMember]
        [Display(Name="Discount", Order=20, GroupName="")]
        [GridMvc.DataAnnotations.GridColumn(Title="Discount", FilterEnabled=true, FilterWidgetType="NumberFilterWidget")]
        public virtual decimal Discount
        {
            get
            {
                return this.GetValue<decimal>("Discount", default(decimal));
            }
            set
            {
                this.SetValue("Discount", value);
            }
        }
        

    }
}
