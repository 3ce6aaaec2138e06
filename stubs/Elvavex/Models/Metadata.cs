// Stand-in for the Elvavex platform (Elvavex.Models.Metadata): attributes that describe how content
// fields are edited and shown in the admin.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Kooboo.CMS.Content.Models;

namespace Elvavex.Models.Metadata
{
    [AttributeUsage(AttributeTargets.Property)]
    public class FieldDisplayAttribute : Attribute
    {
        public FieldDisplayAttribute()
        {
            Editable = true;
        }
        public string Name { get; set; }
        public string GroupName { get; set; }
        /// <summary>"Hidden", "Dynamic" (the UIHint editor), "TextBox" ...</summary>
        public string ControlType { get; set; }
        public int Priority { get; set; }
        public int Order { get; set; }
        public bool ShowInGrid { get; set; }
        public bool Editable { get; set; }
        /// <summary>An IGridColumnRenderer type for the grid cell.</summary>
        public Type GridRenderType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SchemaDisplayAttribute : Attribute
    {
        public SchemaDisplayAttribute(string schemaName)
        {
            SchemaName = schemaName;
        }
        public string SchemaName { get; private set; }
    }

    public class DisplayGroup
    {
        public DisplayGroup(string name, int order) : this(name, order, false, false) { }

        public DisplayGroup(string name, int order, bool expanded, bool isDefault)
        {
            Name = name;
            Order = order;
            Expanded = expanded;
            IsDefault = isDefault;
        }

        public string Name { get; private set; }
        public int Order { get; private set; }
        public bool Expanded { get; private set; }
        public bool IsDefault { get; private set; }
    }

    /// <summary>The field groups of a schema's edit form, and the columns it shows.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public abstract class SchemaDisplayAttributeBase : Attribute
    {
        protected SchemaDisplayAttributeBase(string schemaName)
        {
            SchemaName = schemaName;
        }

        public string SchemaName { get; private set; }
        public int Order { get; set; }

        public virtual IEnumerable<DisplayGroup> GetGroups()
        {
            yield break;
        }

        public virtual void FilterColumns(Dictionary<string, Kooboo.CMS.Form.IColumn> items, bool isUpdate)
        {
        }
    }

    /// <summary>A field edited through a data source that takes "name=value;..." parameters.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataSourceWithParamsAttribute : Attribute
    {
        public DataSourceWithParamsAttribute(Type dataSourceType, params string[] parameters)
        {
            DataSourceType = dataSourceType;
            Parameters = parameters ?? new string[0];
        }
        public Type DataSourceType { get; private set; }
        public string[] Parameters { get; private set; }
    }

    /// <summary>An enum field shown with labels "value=label;...".</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EnumDatasourceAttribute : Attribute
    {
        public EnumDatasourceAttribute(Type enumType, string labels)
        {
            EnumType = enumType;
            Labels = labels;
        }
        public Type EnumType { get; private set; }
        public string Labels { get; private set; }
    }

    public interface IGridColumnRenderer
    {
        IHtmlString RenderValue(TextContent content, object value, string propertyName);
    }

    public static class ElvavexGridForm
    {
        public static IHtmlString RenderColumnValue(object value, string propertyName)
        {
            return new HtmlString(HttpUtility.HtmlEncode(value));
        }
    }
}

namespace Elvavex.Models.Metadata
{
    /// <summary>The metadata of an item's field, which knows the item whose field it is.</summary>
    public class ElvavexPropertyMetadata : System.Web.Mvc.DataAnnotationsModelMetadata
    {
        readonly Func<object> modelAccessor;

        public ElvavexPropertyMetadata(System.Web.Mvc.DataAnnotationsModelMetadataProvider provider, Type containerType, Func<object> modelAccessor, Type modelType, string propertyName, System.ComponentModel.DataAnnotations.DisplayColumnAttribute displayColumnAttribute)
            : base(provider, containerType, modelAccessor, modelType, propertyName, displayColumnAttribute)
        {
            this.modelAccessor = modelAccessor;
        }

        /// <summary>The item whose field this is: MVC's accessor of the field holds it (or the view data that has it).</summary>
        public object GetContainer()
        {
            if (modelAccessor == null || modelAccessor.Target == null) return null;
            foreach (var field in modelAccessor.Target.GetType().GetFields())
            {
                var value = field.GetValue(modelAccessor.Target);
                var info = value as System.Web.Mvc.ViewDataInfo;
                if (info != null) return info.Container;
                if (value != null && ContainerType != null && ContainerType.IsInstanceOfType(value)) return value;
            }
            return null;
        }
    }

    /// <summary>Gives the fields of content items metadata that knows their item.</summary>
    public class ElvavexModelMetadataProvider : System.Web.Mvc.DataAnnotationsModelMetadataProvider
    {
        protected override System.Web.Mvc.ModelMetadata CreateMetadata(IEnumerable<Attribute> attributes, Type containerType, Func<object> modelAccessor, Type modelType, string propertyName)
        {
            var metadata = base.CreateMetadata(attributes, containerType, modelAccessor, modelType, propertyName);
            if (containerType == null || propertyName == null) return metadata;
            var result = new ElvavexPropertyMetadata(this, containerType, modelAccessor, modelType, propertyName, null)
            {
                TemplateHint = metadata.TemplateHint, DisplayName = metadata.DisplayName, IsReadOnly = metadata.IsReadOnly, DataTypeName = metadata.DataTypeName,
                ShowForEdit = metadata.ShowForEdit, ShowForDisplay = metadata.ShowForDisplay, Order = metadata.Order, IsRequired = metadata.IsRequired
            };
            foreach (var item in metadata.AdditionalValues) result.AdditionalValues[item.Key] = item.Value;
            return result;
        }
    }
}

namespace Elvavex.Models.Metadata
{
    public static class FieldDisplayHelper
    {
        /// <summary>A class's properties, with the attributes of its metadata class ([MetadataType]) too.</summary>
        public static System.ComponentModel.PropertyDescriptorCollection GetProperties(Type type)
        {
            return new System.ComponentModel.DataAnnotations.AssociatedMetadataTypeTypeDescriptionProvider(type).GetTypeDescriptor(type).GetProperties();
        }

        /// <summary>A content class's fields that carry a FieldDisplay (on the class or its metadata class), in their order.</summary>
        public static List<KeyValuePair<System.ComponentModel.PropertyDescriptor, FieldDisplayAttribute>> GetFields(Type type)
        {
            return GetProperties(type).Cast<System.ComponentModel.PropertyDescriptor>()
                .Select(p => new KeyValuePair<System.ComponentModel.PropertyDescriptor, FieldDisplayAttribute>(p, p.Attributes.OfType<FieldDisplayAttribute>().FirstOrDefault()))
                .Where(p => p.Value != null).OrderBy(p => p.Value.Order).ToList();
        }
    }
}
