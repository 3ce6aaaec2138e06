using System.Runtime.Serialization;
using Elvavex.Models.Contents;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Content.Models;

namespace EvvoLio.Models.Contents
{
    /// <summary>
    /// A VAT rate of the shop (folder "_VatRates"); Rate is a fraction, 0.21 for 21 %.
    /// </summary>
    [Dependency(typeof(ElvavexContentWrapper), ComponentLifeStyle.Transient, Key = "VatRate", Order = 1)]
    [DataContract]
    public class VatRate : ElvavexContentWrapper
    {
        public VatRate() : base("VatRate") { }

        public VatRate(string folderName, Repository repo = null) : this()
        {
            FolderName = folderName;
            repository = repo;
        }

        [DataMember]
        public string Title { get { return GetValue<string>("Title", null); } set { SetValue("Title", value); } }

        [DataMember]
        public decimal Rate { get { return GetValue<decimal>("Rate", 0); } set { SetValue("Rate", value); } }
    }
}
