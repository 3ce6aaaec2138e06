/*
 * Wraps one content item of the schema Parameter and reads and writes its Title, Unit, Values,
 * FilterType and Type by field name. Type is stored as an integer and read back as TypeEnum.
 * TypeEnumValue repeats Type but carries ScriptIgnore, so the JavaScriptSerializer leaves it out.
 * The Dependency attribute registers the class under the key "Parameter".
 */
using System.Runtime.Serialization;
using System.Web.Script.Serialization;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Content.Models;

namespace Elvavex.Models.Contents
{
    /// <summary>
    /// A product parameter definition (folder "_Parameters"): its title, unit, type and the list of
    /// values it offers, one per line. A FilterType above 10 makes it a catalogue filter.
    /// </summary>
    [Dependency(typeof(ElvavexContentWrapper), ComponentLifeStyle.Transient, Key = "Parameter", Order = 1)]
    [DataContract]
    public class Parameter : ElvavexContentWrapper
    {
        /// <summary>The kinds of value, as the ProductParameters editor draws them: a text, a number, one of Values.</summary>
        public enum TypeEnum
        {
            /// <summary>
            /// These numbers are what the Type setter stores, so changing one changes how existing
            /// items read back.
            /// </summary>
            Invalid = 0,
            Text = 10,
            Number = 20,
            List = 30
        }

        public Parameter() : base("Parameter") { }

        public Parameter(string folderName, Repository repo = null) : this()
        {
            FolderName = folderName;
            repository = repo;
        }

        [DataMember]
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

        [DataMember]
        public virtual string Unit
        {
            get
            {
                return this.GetValue<string>("Unit", null);
            }
            set
            {
                this.SetValue("Unit", value);
            }
        }

        [DataMember]
        public virtual string Values
        {
            get
            {
                return this.GetValue<string>("Values", null);
            }
            set
            {
                this.SetValue("Values", value);
            }
        }

        [DataMember]
        public virtual int? FilterType
        {
            get
            {
                // The nullable type lets an unset FilterType read as null instead of 0.
                return this.GetValue<int?>("FilterType", null);
            }
            set
            {
                this.SetValue("FilterType", value);
            }
        }

        [DataMember]
        public virtual TypeEnum Type
        {
            get
            {
                // An item without a stored Type reads as Text.
                return this.GetValue("Type", TypeEnum.Text);
            }
            set
            {
                // The field holds the enum's number, so List is saved as 30.
                this.SetValue("Type", (int)value);
            }
        }

        [ScriptIgnore]
        public TypeEnum TypeEnumValue
        {
            get
            {
                return Type;
            }
        }
    }
}
