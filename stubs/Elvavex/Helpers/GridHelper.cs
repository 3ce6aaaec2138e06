// Stand-in for the Elvavex platform (Elvavex.Helpers.GridHelper): admin grids over a module's
// folder: the controller prepares the grid's query (search, sort, parent, page) and the view pages
// and renders it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Elvavex.Cms.Config;
using Elvavex.Cms.Config.Modules;
using Elvavex.Controllers;
using Elvavex.Models.Metadata;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Content.Query.Expressions;
using Kooboo.CMS.Sites.Models;
using Kooboo.CMS.Web.Areas.Contents.Models;
using Kooboo.Web.Mvc.Paging;

namespace Elvavex.Helpers
{
    /// <summary>
    /// Grids take two steps. The controller-side PrepareGridData loads the module's config and
    /// folder and builds an unexecuted query with the parent, search and sort applied. The
    /// view-side PrepareGridData runs the count and the page query once per request, caching the
    /// page in HttpContext.Items under GridKey so that later calls, such as the one in RenderGrid,
    /// reuse it. RenderGrid then writes the cached page as an HTML table whose sortable headers
    /// toggle sortDir in the query string.
    /// </summary>
    public static class GridHelper
    {
        const string GridKey = "Elvavex.Grid";

        /// <summary>
        /// The grid of the module's folder (all its items); search looks in the title (or name, or
        /// number), and queryFilter may change the query and the search condition.
        /// </summary>
        public static TModel PrepareGridData<TModel, TConfig>(this ElvavexControllerBase controller, string moduleKey, string search, int page, int pageSize, string sortField, string sortDir,
            string parentUUID = null, Func<IContentQuery<TextContent>, IWhereExpression, IContentQuery<TextContent>> queryFilter = null)
            where TModel : TextContentGrid, new()
            where TConfig : ListWithDetailConfigBase, new()
        {
            var site = Site.Current;
            var config = ModuleConfigBase.Load<TConfig>(site, moduleKey) ?? new TConfig { Name = moduleKey, Site = site };
            var model = new TModel { Settings = config, PageIndex = Math.Max(page, 1), PageSize = pageSize };
            var configProperty = typeof(TModel).GetProperty("Config", typeof(TConfig));
            if (configProperty != null)
            {
                configProperty.SetValue(model, config);
                var init = typeof(TModel).GetMethod("InitConfig");
                if (init != null) init.Invoke(model, null);
            }
            var repository = ConfigHelper.GetRepository(config);
            model.Folder = new TextFolder(repository, config.FolderName).AsActual();
            if (model.Folder == null) throw new HttpException(404, "Folder '" + config.FolderName + "' does not exist.");
            var query = model.Folder.CreateQuery();
            if (!string.IsNullOrEmpty(parentUUID)) query = query.WhereEquals("ParentUUID", parentUUID);
            IWhereExpression exp = null;
            if (!string.IsNullOrEmpty(search))
            {
                var columns = ContentDatabase.GetColumns(repository.Name, model.Folder.SchemaName);
                var field = new[] { "Title", "Name", "Number" }.FirstOrDefault(columns.Contains) ?? "UserKey";
                exp = new WhereContainsExpression(field, search);
            }
            if (queryFilter != null) query = queryFilter(query, exp);
            else if (exp != null) query = query.Where(exp);
            if (!string.IsNullOrEmpty(sortField))
                query = string.Equals(sortDir, "desc", StringComparison.OrdinalIgnoreCase) ? query.OrderByDescending(sortField) : query.OrderBy(sortField);
            model.ContentQuery = query;
            return model;
        }

        /// <summary>The grid's page of items, and the partial view that shows them.</summary>
        public static PagedList<TextContent> PrepareGridData(HtmlHelper<TextContentGrid> html, TextContentGrid model, out string viewName, out TextFolder folder, out IConfig config)
        {
            viewName = "_Grid";
            folder = model.Folder;
            config = model.Settings as IConfig;
            var items = html.ViewContext.HttpContext.Items[GridKey] as PagedList<TextContent>;
            if (items == null)
            {
                var total = model.ContentQuery.Count();
                var page = model.ContentQuery.Skip((model.PageIndex - 1) * model.PageSize).Take(model.PageSize).ToList();
                html.ViewContext.HttpContext.Items[GridKey] = items = new PagedList<TextContent>(page, model.PageIndex, model.PageSize, total);
            }
            return items;
        }

        /// <summary>The wrapper class of the grid's items: the list model's item type, else the one registered for the folder's schema.</summary>
        static Type itemType(TextContentGrid model)
        {
            for (var type = model.GetType(); type != null; type = type.BaseType)
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Elvavex.Models.ListWithDetailModel<,>))
                    return type.GetGenericArguments()[1];
            return RepositoryHelper.GetWrapperType(model.Folder.SchemaName);
        }

        /// <summary>
        /// The grid's page as a table: a check box ("docs") per item, its title linking to the item's
        /// editor, and the fields shown in the grid (FieldDisplay.ShowInGrid, or a Grid2 column), each
        /// through its renderer. The headers sort by their field.
        /// </summary>
        public static IHtmlString RenderGrid(HtmlHelper<TextContentGrid> html)
        {
            string viewName; TextFolder folder; IConfig config;
            var items = PrepareGridData(html, html.ViewData.Model, out viewName, out folder, out config);
            var request = html.ViewContext.HttpContext.Request;
            var url = new UrlHelper(html.ViewContext.RequestContext);
            var type = itemType(html.ViewData.Model);
            var columns = ContentDatabase.GetColumns(folder.Repository.Name, folder.SchemaName);
            var titleField = new[] { "Title", "Name", "Number" }.FirstOrDefault(columns.Contains) ?? "UserKey";
            var fields = type == null ? new List<System.ComponentModel.PropertyDescriptor>() : FieldDisplayHelper.GetProperties(type).Cast<System.ComponentModel.PropertyDescriptor>()
                .Where(p => p.Name != titleField && (p.Attributes.OfType<FieldDisplayAttribute>().Any(d => d.ShowInGrid) || p.Attributes.OfType<Kooboo.Web.Mvc.Grid2.Design.GridColumnAttribute>().Any()))
                .OrderBy(p => p.Attributes.OfType<FieldDisplayAttribute>().Select(d => d.Order).FirstOrDefault()).ToList();
            Func<string, string, string> header = (field, text) =>
            {
                if (!columns.Contains(field)) return "<th>" + HttpUtility.HtmlEncode(text) + "</th>";
                var query = HttpUtility.ParseQueryString(request.QueryString.ToString());
                query["sortDir"] = query["sortField"] == field && query["sortDir"] != "desc" ? "desc" : "asc";
                query["sortField"] = field;
                return string.Format("<th><a href=\"{0}\">{1}</a></th>", HttpUtility.HtmlAttributeEncode(request.Path + "?" + query), HttpUtility.HtmlEncode(text));
            };
            var sb = new StringBuilder("<table class=\"grid\"><thead><tr><th></th>").Append(header(titleField, titleField));
            foreach (var field in fields)
            {
                var display = field.Attributes.OfType<FieldDisplayAttribute>().FirstOrDefault();
                sb.Append(header(field.Name, display != null && !string.IsNullOrEmpty(display.Name) ? display.Name : field.Name));
            }
            sb.Append("</tr></thead><tbody>");
            foreach (var content in items)
            {
                var editUrl = url.Action("Edit", "TextContent", new { area = "ElvavexModule", folderName = folder.FullName, repositoryName = folder.Repository.Name, siteName = request["siteName"], uuid = content.UUID, @return = request.RawUrl });
                sb.AppendFormat("<tr><td><input type=\"checkbox\" name=\"docs\" value=\"{0}\" /></td><td><a href=\"{1}\">{2}</a></td>",
                    HttpUtility.HtmlAttributeEncode(content.UUID), HttpUtility.HtmlAttributeEncode(editUrl), HttpUtility.HtmlEncode(content.ContainsKey(titleField) ? content[titleField] : content.UUID));
                object item = null;
                if (type != null)
                {
                    var wrapper = (Elvavex.Models.Contents.ElvavexContentWrapper)Activator.CreateInstance(type);
                    wrapper.Attach(content);
                    item = wrapper;
                }
                foreach (var field in fields)
                {
                    var value = field.GetValue(item);
                    var display = field.Attributes.OfType<FieldDisplayAttribute>().FirstOrDefault();
                    var column = field.Attributes.OfType<Kooboo.Web.Mvc.Grid2.Design.GridColumnAttribute>().FirstOrDefault();
                    IHtmlString cell;
                    if (display != null && display.GridRenderType != null)
                        cell = ((IGridColumnRenderer)Activator.CreateInstance(display.GridRenderType)).RenderValue(content, value, field.Name);
                    else if (column != null && column.GridItemColumnType != null)
                        cell = ((Kooboo.Web.Mvc.Grid2.GridItemColumn)Activator.CreateInstance(column.GridItemColumnType, new Kooboo.CMS.Web.Grid2.SortableGridColumn { PropertyName = field.Name }, content, value)).RenderItemColumn(html.ViewContext);
                    else
                        cell = ElvavexGridForm.RenderColumnValue(value, field.Name);
                    sb.Append("<td>").Append(cell.ToHtmlString()).Append("</td>");
                }
                sb.Append("</tr>");
            }
            return new HtmlString(sb.Append("</tbody></table>").ToString());
        }
    }
}
