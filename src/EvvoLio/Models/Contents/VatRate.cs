/*
 * Wraps one content item of the schema VatRate, with a Title and a decimal Rate read and written
 * by field name, and registers it as a transient wrapper under the key "VatRate".
 */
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
        public virtual decimal Rate
        {
            get
            {
                // A missing Rate reads as 0, which adds no VAT. With 0.21 stored, a net price of
                // 100 becomes 121.
                return this.GetValue<decimal>("Rate", 0);
            }
            set
            {
                this.SetValue("Rate", value);
            }
        }

    }
}
