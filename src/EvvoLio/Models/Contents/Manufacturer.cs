/*
 * Wraps a manufacturer stored as a content item of the schema named Manufacturer, following the
 * same pattern as the invoice item: each property passes its own name as the field key to the base
 * GetValue and SetValue, and attributes supply form labels, order, serialization and a
 * text-filtered grid column.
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
    /// Registered under the key Manufacturer with a transient life style, so each resolution by
    /// that key creates a new instance; the key matches the schema name passed to the base.
    /// </summary>
    [Dependency(typeof(Elvavex.Models.Contents.ElvavexContentWrapper), Kooboo.CMS.Common.Runtime.Dependency.ComponentLifeStyle.Transient, Key = "Manufacturer", Order = 1)]
    [DataContract, SchemaDisplay("Manufacturer")]
    public class Manufacturer : Elvavex.Models.Contents.ElvavexContentWrapper
    {
        #region Constructor

        /// <summary>
        /// The other constructors chain here, so the schema name is set before the repository and
        /// folder.
        /// </summary>
        public Manufacturer()
            : base("Manufacturer")
        {
        }
        
        public Manufacturer(Kooboo.CMS.Content.Models.Repository repo)
            : this()
        {
            this.repository = repo;
        }

        public Manufacturer(string folderName, Kooboo.CMS.Content.Models.Repository repo = null)
            : this()
        {
            this.FolderName = folderName;
            this.repository = repo;
        }

        #endregion

        #region default properties

        /// <summary>
        /// Unlike the invoice item, the labels and grid titles here are the English property names;
        /// Logo is kept as a plain string and filtered as text.
        /// </summary>
        [Display(Name = "Name", Order = 10, GroupName = "")]
        [DataMember]
        [GridColumn(Title = "Name", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string Name
        {
            get
            {
                return this.GetValue<string>("Name");
            }
            set
            {
                this.SetValue("Name", value);
            }
        }

        [Display(Name = "Text", Order = 20, GroupName = "")]
        [DataMember]
        [GridColumn(Title = "Text", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string Text
        {
            get
            {
                return this.GetValue<string>("Text");
            }
            set
            {
                this.SetValue("Text", value);
            }
        }

        [Display(Name = "Logo", Order = 30, GroupName = "")]
        [DataMember]
        [GridColumn(Title = "Logo", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string Logo
        {
            get
            {
                return this.GetValue<string>("Logo");
            }
            set
            {
                this.SetValue("Logo", value);
            }
        }
        #endregion
    }
}
