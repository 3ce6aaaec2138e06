// Stand-in for the Elvavex platform (Elvavex.Helpers.GridHelper): admin grids over a module's
// folder: the controller prepares the grid's query (search, sort, parent, page) and the view pages it.
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Elvavex.Cms.Config;
using Elvavex.Cms.Config.Modules;
using Elvavex.Controllers;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Content.Query.Expressions;
using Kooboo.CMS.Sites.Models;
using Kooboo.CMS.Web.Areas.Contents.Models;
using Kooboo.Web.Mvc.Paging;

namespace Elvavex.Helpers
{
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
    }
}
