/*
 * Wraps one content item of the schema Address and exposes its fields as typed properties, each
 * read and written by field name through GetValue and SetValue. The Dependency attribute registers
 * it as a transient ElvavexContentWrapper under the key "Address". DataMember marks the fields
 * that data-contract serialization includes. IsEmpty combines the fields to tell an unfilled
 * address from a used one.
 */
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
        /// <summary>
        /// Passes the schema name to the base wrapper; the folder constructor chains here, so every
        /// instance gets the schema name.
        /// </summary>
        public Address() : base("Address") { }

        /// <summary>
        /// The schema name is set first through this(), then the folder and repository; repo stays
        /// null when not given.
        /// </summary>
        public Address(string folderName, Repository repo = null) : this()
        {
            FolderName = folderName;
            repository = repo;
        }

        [DataMember]
        public virtual string Name
        {
            get
            {
                // A missing field reads as null rather than an empty string, and each property
                // below follows the same pattern.
                return this.GetValue<string>("Name", null);
            }
            set
            {
                this.SetValue("Name", value);
            }
        }

        [DataMember]
        public virtual string Surname
        {
            get
            {
                return this.GetValue<string>("Surname", null);
            }
            set
            {
                this.SetValue("Surname", value);
            }
        }

        [DataMember]
        public virtual string Company
        {
            get
            {
                return this.GetValue<string>("Company", null);
            }
            set
            {
                this.SetValue("Company", value);
            }
        }

        [DataMember]
        public virtual string Street
        {
            get
            {
                return this.GetValue<string>("Street", null);
            }
            set
            {
                this.SetValue("Street", value);
            }
        }

        [DataMember]
        public virtual string HouseNumber
        {
            get
            {
                return this.GetValue<string>("HouseNumber", null);
            }
            set
            {
                this.SetValue("HouseNumber", value);
            }
        }

        [DataMember]
        public virtual string City
        {
            get
            {
                return this.GetValue<string>("City", null);
            }
            set
            {
                this.SetValue("City", value);
            }
        }

        [DataMember]
        public virtual string PostCode
        {
            get
            {
                return this.GetValue<string>("PostCode", null);
            }
            set
            {
                this.SetValue("PostCode", value);
            }
        }

        [DataMember]
        public virtual string Country
        {
            get
            {
                return this.GetValue<string>("Country", null);
            }
            set
            {
                this.SetValue("Country", value);
            }
        }

        [DataMember]
        public virtual string Phone
        {
            get
            {
                return this.GetValue<string>("Phone", null);
            }
            set
            {
                this.SetValue("Phone", value);
            }
        }

        /// <summary>True when no address field is filled in.</summary>
        public bool IsEmpty
        {
            get
            {
                // Whitespace counts as empty, so a Name of "  " counts as unfilled. Country is not
                // part of the check, so an address with only Country filled still reports IsEmpty
                // as true.
                return string.IsNullOrWhiteSpace(Name) && string.IsNullOrWhiteSpace(Surname) && string.IsNullOrWhiteSpace(Company)
                    && string.IsNullOrWhiteSpace(Street) && string.IsNullOrWhiteSpace(HouseNumber) && string.IsNullOrWhiteSpace(City)
                    && string.IsNullOrWhiteSpace(PostCode) && string.IsNullOrWhiteSpace(Phone);
            }
        }
    }
}
