// Stand-in for the Elvavex platform (Elvavex.Models.DataSources and Elvavex.Cms.Grid2): select-list
// sources for editor fields, created with the parameters of their DataSourceWithParams attribute.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using Elvavex.Helpers;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Services;
using Kooboo.Web.Mvc;
using Kooboo.Web.Mvc.Grid2;

namespace Elvavex.Models.DataSources
{
    /// <summary>
    /// Items of a schema ("TypeName=Tree;AutocompleteField=Title;ParentTreeProperty=ParentUUID;FolderName=...")
    /// whose AutocompleteField contains the filter; with ParentTreeProperty the text is the path from the root.
    /// </summary>
    public class ElvavexContentDatasource : ISelectListDataSource
    {
        readonly Dictionary<string, string> parameters;

        public ElvavexContentDatasource(string parameters)
        {
            this.parameters = (parameters ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(p => p[0].Trim(), p => p.Length > 1 ? p[1].Trim() : "", StringComparer.OrdinalIgnoreCase);
        }

        string parameter(string name, string defaultValue = null)
        {
            string value;
            return parameters.TryGetValue(name, out value) && value != "" ? value : defaultValue;
        }

        public IEnumerable<SelectListItem> GetSelectListItems(RequestContext requestContext, string filter = null)
        {
            var repository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(null, false);
            if (repository == null) return new SelectListItem[0];
            var field = parameter("AutocompleteField", "Title");
            var query = parameter("FolderName") == null ? repository.GetQueryForSchema(parameter("TypeName")) : repository.GetQuery(parameter("FolderName"), parameter("TypeName"));
            if (!string.IsNullOrEmpty(filter)) query = query.WhereContains(field, filter);
            return query.OrderBy(field).ToList().Select(it => new SelectListItem { Value = it.UUID, Text = GetText(repository, it.UUID) });
        }

        /// <summary>The text of an item: its field, preceded by its parents' when ParentTreeProperty is set.</summary>
        public string GetText(Repository repository, string uuid, string separator = " / ")
        {
            var names = new List<string>();
            var parent = parameter("ParentTreeProperty");
            for (var item = Kooboo.CMS.Content.Persistence.SqlTextContentProvider.Get(repository, parameter("TypeName"), uuid); item != null && names.Count < 50;
                item = parent == null ? null : Kooboo.CMS.Content.Persistence.SqlTextContentProvider.Get(repository, parameter("TypeName"), item.GetValue<string>(parent, null)))
                names.Insert(0, item.GetValue<string>(parameter("AutocompleteField", "Title"), ""));
            return string.Join(separator, names);
        }
    }

    /// <summary>The selection items of a schema field (repository name, schema, field).</summary>
    public class SchemaFieldDatasource : ISelectListDataSource
    {
        readonly string repositoryName, schemaName, fieldName;

        public SchemaFieldDatasource(string repositoryName, string schemaName, string fieldName)
        {
            this.repositoryName = repositoryName;
            this.schemaName = schemaName;
            this.fieldName = fieldName;
        }

        public IEnumerable<SelectListItem> GetSelectListItems(RequestContext requestContext, string filter = null)
        {
            var column = SchemaManager.GetDefinition(schemaName).FirstOrDefault(c => c.Name == fieldName);
            return column == null ? new SelectListItem[0] : column.SelectionItems.Select(i => new SelectListItem { Text = i.Text, Value = i.Value });
        }
    }
}

namespace Elvavex.Cms.Grid2
{
    /// <summary>A grid cell of a field edited through a DataSourceWithParams source.</summary>
    public class DataSourceWithParamsItemColumn : GridItemColumn
    {
        public DataSourceWithParamsItemColumn(IGridColumn gridColumn, object dataItem, object propertyValue)
            : base(gridColumn, dataItem, propertyValue)
        {
        }

        /// <summary>The text of the field's value in its data source (such as a category's path).</summary>
        public override System.Web.IHtmlString RenderItemColumn(ViewContext viewContext)
        {
            var content = DataItem as TextContent;
            var type = content == null ? null : RepositoryHelper.GetWrapperType(content.SchemaName);
            var property = type == null ? null : Elvavex.Models.Metadata.FieldDisplayHelper.GetProperties(type)[GridColumn.PropertyName];
            var source = property == null ? null : property.Attributes.OfType<Elvavex.Models.Metadata.DataSourceWithParamsAttribute>().FirstOrDefault();
            var items = source == null ? null : Activator.CreateInstance(source.DataSourceType, source.Parameters.Cast<object>().ToArray()) as Elvavex.Models.DataSources.ElvavexContentDatasource;
            if (items == null || PropertyValue == null) return base.RenderItemColumn(viewContext);
            return new System.Web.HtmlString(System.Web.HttpUtility.HtmlEncode(items.GetText(new Repository(content.Repository), PropertyValue.ToString())));
        }
    }
}
