using System.Runtime.Serialization;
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
        public enum TypeEnum
        {
            Invalid = 0,
            Text = 1,
            Number = 2
        }

        public Parameter() : base("Parameter") { }

        public Parameter(string folderName, Repository repo = null) : this()
        {
            FolderName = folderName;
            repository = repo;
        }

        [DataMember]
        public string Title { get { return GetValue<string>("Title", null); } set { SetValue("Title", value); } }
        [DataMember]
        public string Unit { get { return GetValue<string>("Unit", null); } set { SetValue("Unit", value); } }
        [DataMember]
        public string Values { get { return GetValue<string>("Values", null); } set { SetValue("Values", value); } }
        [DataMember]
        public int? FilterType { get { return GetValue<int?>("FilterType", null); } set { SetValue("FilterType", value); } }
        [DataMember]
        public TypeEnum TypeEnumValue { get { return GetValue("Type", TypeEnum.Text); } set { SetValue("Type", (int)value); } }
    }
}
