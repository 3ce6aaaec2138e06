// Stand-in for the Elvavex platform (Elvavex.Models.Contents): the platform's own content types:
// gallery images, messages and SEO records.
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;
using Elvavex.Helpers;
using Kooboo.CMS.Content.Models;

namespace Elvavex.Models.Contents
{
    [DataContract]
    public class GalleryImage : ElvavexContentWrapper
    {
        public GalleryImage() : base("GalleryImage") { }

        [DataMember]
        public string Title { get { return GetValue<string>("Title", null); } set { SetValue("Title", value); } }
        [DataMember]
        public string Image { get { return GetValue<string>("Image", null); } set { SetValue("Image", value); } }
        [DataMember]
        public int? Sequence { get { return GetValue<int?>("Sequence", null); } set { SetValue("Sequence", value); } }
    }

    /// <summary>A message attached to a content item (by ParentUUID).</summary>
    [DataContract]
    public class Message : ElvavexContentWrapper
    {
        public Message() : base("Message") { }
    }

    /// <summary>The SEO record of an item: page title and description.</summary>
    [DataContract]
    public class Seo : ElvavexContentWrapper
    {
        public Seo() : base("Seo") { }

        [DataMember]
        public string Title { get { return GetValue<string>("Title", null); } set { SetValue("Title", value); } }
        [DataMember]
        public string Description { get { return GetValue<string>("Description", null); } set { SetValue("Description", value); } }
    }

    /// <summary>Holds an item's SEO record until the item is saved.</summary>
    public class SeoWrapper
    {
        Seo seo;
        bool changed;

        public Seo GetSeo(Repository repo, string seoUUID)
        {
            if (seo == null && !string.IsNullOrEmpty(seoUUID))
                seo = (repo ?? Elvavex.Services.ServiceFactory.DataRepository.GetRepository(null, false)).GetObject<Seo>(seoUUID);
            return seo;
        }

        public void SetSeo(Seo value)
        {
            seo = value;
            changed = true;
        }

        /// <summary>Saves a changed record into folderName~Seo; returns its UUID, or null when nothing was saved.</summary>
        public string Save(Repository repo, string folderName)
        {
            if (!changed || seo == null) return null;
            if (string.IsNullOrEmpty(seo.FolderName)) seo.FolderName = folderName + "~Seo";
            seo.Save(repo);
            changed = false;
            return seo.UUID;
        }
    }

    public class MetaTag
    {
        public MetaTag(string tag, string attrName, string valueAttrName, string key, string value)
        {
            Tag = tag;
            AttrName = attrName;
            ValueAttrName = valueAttrName;
            Key = key;
            Value = value;
        }

        public string Tag { get; private set; }
        public string AttrName { get; private set; }
        public string ValueAttrName { get; private set; }
        public string Key { get; private set; }
        public string Value { get; private set; }

        public override string ToString()
        {
            return string.Format("<{0} {1}=\"{2}\" {3}=\"{4}\" />", Tag, AttrName, HttpUtility.HtmlAttributeEncode(Key), ValueAttrName, HttpUtility.HtmlAttributeEncode(Value));
        }
    }

    /// <summary>An item with an SEO record and extra head tags.</summary>
    public interface ISeoSetter
    {
        Seo Seo { get; set; }
        IEnumerable<MetaTag> GetMoreTags();
    }
}
