// Stand-in for the Elvavex platform (Elvavex.Models.Metadata): attributes that describe how content
// fields are edited and shown in the admin.
using System;
using System.Collections.Generic;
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
