using System.Runtime.Serialization;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Content.Models;

namespace Elvavex.Models.Contents
{
    /// <summary>
    /// The billing or delivery address of an order, stored in the schema Address.
    /// </summary>
    [Dependency(typeof(ElvavexContentWrapper), ComponentLifeStyle.Transient, Key = "Address", Order = 1)]
    [DataContract]
    public class Address : ElvavexContentWrapper
    {
        public Address() : base("Address") { }

        public Address(string folderName, Repository repo = null) : this()
        {
            FolderName = folderName;
            repository = repo;
        }

        [DataMember]
        public string Name { get { return GetValue<string>("Name", null); } set { SetValue("Name", value); } }
        [DataMember]
        public string Surname { get { return GetValue<string>("Surname", null); } set { SetValue("Surname", value); } }
        [DataMember]
        public string Company { get { return GetValue<string>("Company", null); } set { SetValue("Company", value); } }
        [DataMember]
        public string Street { get { return GetValue<string>("Street", null); } set { SetValue("Street", value); } }
        [DataMember]
        public string HouseNumber { get { return GetValue<string>("HouseNumber", null); } set { SetValue("HouseNumber", value); } }
        [DataMember]
        public string City { get { return GetValue<string>("City", null); } set { SetValue("City", value); } }
        [DataMember]
        public string PostCode { get { return GetValue<string>("PostCode", null); } set { SetValue("PostCode", value); } }
        [DataMember]
        public string Country { get { return GetValue<string>("Country", null); } set { SetValue("Country", value); } }
        [DataMember]
        public string Phone { get { return GetValue<string>("Phone", null); } set { SetValue("Phone", value); } }

        /// <summary>True when no address field is filled in.</summary>
        public bool IsEmpty
        {
            get
            {
                return string.IsNullOrWhiteSpace(Name) && string.IsNullOrWhiteSpace(Surname) && string.IsNullOrWhiteSpace(Company)
                    && string.IsNullOrWhiteSpace(Street) && string.IsNullOrWhiteSpace(HouseNumber) && string.IsNullOrWhiteSpace(City)
                    && string.IsNullOrWhiteSpace(PostCode) && string.IsNullOrWhiteSpace(Phone);
            }
        }
    }
}
