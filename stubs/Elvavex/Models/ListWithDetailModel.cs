// Stand-in for the Elvavex platform (Elvavex.Models): the model of a list-with-detail module: its
// config, the query over the configured folder, filters, paging and detail URLs.
using System;
using System.Linq;
using Elvavex.Cms.Config.Modules;
using Elvavex.Helpers;
using Elvavex.Models.Contents;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Content.Query.Expressions;
using Kooboo.Web.Mvc.Paging;

namespace Elvavex.Models
{
    [Serializable]
    public class ListWithDetailModel<TConfig, TItem> : Kooboo.CMS.Web.Areas.Contents.Models.TextContentGrid
        where TConfig : ListWithDetailConfigBase
        where TItem : ElvavexContentWrapper, new()
    {
        PagedList<TItem> items;
        int? take;

        public TConfig Config { get; set; }
        public string ModuleKey { get; set; }

        /// <summary>Builds the query from the config.</summary>
        /// <summary>Builds the query of the published items of the configured folder (of all folders when none is set).</summary>
        public virtual void InitConfig()
        {
            var repository = ConfigHelper.GetRepository(Config);
            var schema = RepositoryHelper.GetSchemaName(typeof(TItem));
            var query = string.IsNullOrEmpty(Config.FolderName) ? repository.GetQueryForSchema(schema) : repository.GetQuery(Config.FolderName, schema);
            query = query.WhereEquals("Published", true);
            foreach (var sort in (Config.DataSort ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = sort.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                query = parts.Length > 1 && parts[1].Equals("DESC", StringComparison.OrdinalIgnoreCase) ? query.OrderByDescending(parts[0]) : query.OrderBy(parts[0]);
            }
            ContentQuery = query;
            items = null;
        }

        public void AddFilter(IWhereExpression exp)
        {
            ContentQuery = ContentQuery.Where(exp);
            items = null;
        }

        /// <summary>Keeps the items whose title contains the term.</summary>
        public void Search(string term)
        {
            AddFilter(new WhereContainsExpression("Title", term ?? ""));
        }

        /// <summary>Lists at most count items.</summary>
        public void Take(int count)
        {
            take = count;
            items = null;
        }

        /// <summary>The items of the current page.</summary>
        public PagedList<TItem> Items
        {
            get
            {
                if (items == null)
                {
                    var total = ContentQuery.Count();
                    if (take.HasValue) total = Math.Min(total, take.Value);
                    var pageSize = Config.PageSize > 0 ? Config.PageSize : Math.Max(total, 1);
                    var skip = (Math.Max(PageIndex, 1) - 1) * pageSize;
                    var count = Math.Max(0, Math.Min(pageSize, total - skip));
                    var page = count == 0 ? new TItem[0] : ContentQuery.Skip(skip).Take(count).CastTo<TItem>().ToArray();
                    items = new PagedList<TItem>(page, Math.Max(PageIndex, 1), pageSize, total);
                }
                return items;
            }
        }

        public string GetUrl(TItem item)
        {
            return (Config.DetailUrlFormat ?? "").Replace("{UserKey}", item.UserKey).Replace("{UUID}", item.UUID);
        }

        public string UniqueCssClass
        {
            get { return ("list-" + (ModuleKey ?? typeof(TItem).Name)).FormatAsClassname(); }
        }
    }
}
