// Stand-in for the Elvavex platform (Elvavex.Controllers): the controller of a list-with-detail
// module. Its actions list the configured folder's items (paged, searched, filtered by the
// registered model filters and the user's filter), show one item, and rate it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using Elvavex.Cms.Config;
using Elvavex.Cms.Config.Modules;
using Elvavex.Helpers;
using Elvavex.Models;
using Elvavex.Models.Contents;
using Elvavex.SiteModules;
using Kooboo.CMS.Content.Persistence;
using Kooboo.CMS.Content.Query.Expressions;
using Kooboo.CMS.Sites.Models;

namespace Elvavex.Controllers
{
    /// <summary>SQL conditions a user has chosen for a list module (such as the catalogue's filters).</summary>
    [Serializable]
    public class UserFilter
    {
        readonly Dictionary<string, Tuple<string, object[]>> conditions = new Dictionary<string, Tuple<string, object[]>>();

        public static UserFilter Resolve()
        {
            return new UserFilter();
        }

        /// <summary>A condition under key; {0}, {1} ... in sqlWhere take the parameters.</summary>
        public void AddCondition(string key, string sqlWhere, object[] parameters)
        {
            conditions[key] = Tuple.Create(sqlWhere, parameters ?? new object[0]);
        }

        public IEnumerable<IWhereExpression> GetExpressions()
        {
            return conditions.Values.Select(c => (IWhereExpression)new ParameterizedWhereExpression(c.Item1, c.Item2)).ToList();
        }

        class ParameterizedWhereExpression : IWhereExpression
        {
            readonly string sql;
            readonly object[] args;
            public ParameterizedWhereExpression(string sql, object[] args) { this.sql = sql; this.args = args; }
            public string ToSql(IList<object> parameters)
            {
                var first = parameters.Count;
                foreach (var arg in args) parameters.Add(ContentDatabase.ToQueryValue(arg));
                return "(" + Regex.Replace(ContentDatabase.ToSqliteDialect(sql), @"\{(\d+)\}", m => "@p" + (first + int.Parse(m.Groups[1].Value))) + ")";
            }
        }
    }

    public class ListWithDetailController<TModel, TConfig, TItem> : Controller
        where TModel : ListWithDetailModel<TConfig, TItem>, new()
        where TConfig : ListWithDetailConfigBase, new()
        where TItem : ElvavexContentWrapper, new()
    {
        static string filterKey(string moduleKey)
        {
            return "Elvavex.UserFilter." + moduleKey;
        }

        /// <summary>The user's filter for the module (in the session); null removes it.</summary>
        public static void SetUserFilter(string key, UserFilter filter)
        {
            var session = System.Web.HttpContext.Current == null ? null : System.Web.HttpContext.Current.Session;
            session.SetValue(filterKey(key), filter);
        }

        /// <summary>The model of the module's config (a default config when the site has none stored).</summary>
        protected virtual TModel CreateModel(string moduleKey, bool defaultIfEmpty = true)
        {
            var site = Site.Current;
            var config = ModuleConfigBase.Load<TConfig>(site, moduleKey);
            if (config == null)
            {
                if (!defaultIfEmpty) throw new HttpException(404, "Module '" + moduleKey + "' is not configured.");
                config = new TConfig { Name = moduleKey, Site = site };
            }
            var model = new TModel { Config = config, ModuleKey = moduleKey };
            model.InitConfig();
            return model;
        }

        /// <summary>Applies the registered model filters and the user's filter.</summary>
        public void InitModel(TModel model, bool applyModelFilters, bool applyUserFilter)
        {
            if (applyModelFilters) SiteModuleManager.ApplyModelFilters(model);
            if (applyUserFilter && HttpContext.Session != null)
            {
                var filter = HttpContext.Session[filterKey(model.ModuleKey)] as UserFilter;
                if (filter != null)
                    foreach (var exp in filter.GetExpressions()) model.AddFilter(exp);
            }
        }

        /// <summary>The page is the request's value named by the config's PageParamName.</summary>
        public void SetPaging(TModel model)
        {
            int page;
            if (int.TryParse(Request[model.Config.PageParamName ?? "page"], out page) && page > 0) model.PageIndex = page;
        }

        public ActionResult ModelView(TModel model, string viewName, string defaultViewName)
        {
            return View(string.IsNullOrEmpty(viewName) ? defaultViewName : viewName, model);
        }

        protected virtual object updateUserRating(TItem target, decimal rating)
        {
            return null;
        }

        protected virtual UserRating<TItem> getUserRating(TItem target)
        {
            return null;
        }

        /// <summary>
        /// The list; of items with a title, with "searchString" only those whose title contains it;
        /// of items with a TreeUUID, with "category" (a category's UserKey) only those of the
        /// category and its subcategories, by their TreeUUID or their content categories.
        /// </summary>
        public virtual ActionResult List(string moduleKey, string viewName)
        {
            var model = CreateModel(moduleKey, true);
            InitModel(model, true, true);
            if (!string.IsNullOrEmpty(Request["searchString"]) && typeof(TItem).GetProperty("Title") != null) model.Search(Request["searchString"]);
            if (!string.IsNullOrEmpty(Request["category"]) && typeof(TItem).GetProperty("TreeUUID") != null)
            {
                var repository = model.ContentQuery.Repository;
                var subTree = "WITH SubTree AS (SELECT UUID FROM [" + repository.Name + ".Tree] WHERE UserKey = {0} UNION ALL SELECT t.UUID FROM [" + repository.Name + ".Tree] t INNER JOIN SubTree s ON s.UUID = t.ParentUUID) ";
                var tree = repository.ExecuteQuery(subTree + "SELECT UUID FROM SubTree", Request["category"]).Select(it => it["UUID"]).ToArray();
                var linked = repository.ExecuteQuery(subTree + "SELECT c.UUID FROM [" + repository.Name + ".__ContentCategory] c INNER JOIN SubTree s ON s.UUID = c.CategoryUUID", Request["category"]).Select(it => it["UUID"]).ToArray();
                model.AddFilter(new OrElseExpression(new WhereInExpression("TreeUUID", tree), new WhereInExpression("UUID", linked)));
            }
            SetPaging(model);
            return ModelView(model, viewName, model.Config.ViewName ?? "List");
        }

        /// <summary>One item of the module's folder, by its UserKey (the model filters narrow lists only).</summary>
        public virtual ActionResult Detail(string moduleKey, string userKey, string viewName)
        {
            var model = CreateModel(moduleKey, true);
            var item = model.ContentQuery.WhereEquals("UserKey", userKey).CastTo<TItem>().FirstOrDefault();
            if (item == null) return HttpNotFound();
            ViewBag.Model = model;
            ViewBag.UserRating = getUserRating(item);
            return View(string.IsNullOrEmpty(viewName) ? "Detail" : viewName, item);
        }

        /// <summary>Adds a user's rating to an item; answers with what the module returns.</summary>
        [HttpPost]
        public virtual ActionResult Rating(string moduleKey, string uuid, decimal rating)
        {
            var model = CreateModel(moduleKey, true);
            var item = model.ContentQuery.WhereEquals("UUID", uuid).CastTo<TItem>().FirstOrDefault();
            if (item == null || getUserRating(item) == null) return HttpNotFound();
            return Json(updateUserRating(item, rating));
        }
    }
}
