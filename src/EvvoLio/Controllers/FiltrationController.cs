/*
 * Builds faceted product filters for a catalog category by assembling SQL text. getBaseSql turns a
 * category and all tree nodes below it into a product query with two open slots, one for the
 * select list and one for extra conditions. createGroups fills that query to find which filterable
 * parameters and values occur in the category, and createSqlFiltr turns the posted choices into
 * conditions. Index installs the result as the catalog's user filter and renders the filter view,
 * while FilterCount returns the matching product count as JSON. Query values collect in a shared
 * sqlPars list whose positions the SQL text refers to, so the order of calls matters.
 */
using Elvavex.Cms.Config.Modules;
using Elvavex.Controllers;
using Elvavex.Helpers;
using Elvavex.Models.Contents;
using Elvavex.SystemOverride;
using EvvoLio.Models;
using EvvoLio.Models.Contents;
using Kooboo.CMS.Common.Persistence.Non_Relational;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Sites.Models;
using Kooboo.CMS.Sites.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace EvvoLio.Controllers
{
    public class FiltrationController : Controller
    {
        /// <summary>
        /// The template is formatted twice: the first pass puts the tree condition into {0} and
        /// turns the doubled braces into {0} (select list) and {1} (extra conditions) for the
        /// second pass. ISNULL(v.Published,1) keeps products that have no variant row from the left
        /// join.
        /// </summary>
        static string BASE_SQL = @"
select {{0}} from [base.Product] p
left join [base.ProductVariant] v on v.ProductUUID = p.UUID
where p.Published=1 AND ISNULL(v.Published,1)=1  AND {0} AND {{1}}";

        /// <summary>
        /// Matches products linked to any of the given tree nodes through [base.__ContentCategory]
        /// instead of through their own TreeUUID; {0} receives the condition on t.
        /// </summary>
        static string MULTICATEGORY_SQL = @"EXISTS(
                        SELECT ContentCategory.CategoryUUID
                            FROM [base.__ContentCategory] ContentCategory,
                                (SELECT * FROM [base.Tree] t WHERE ( {0} )
                                ) category
                            WHERE p.UUID = ContentCategory.UUID AND ContentCategory.CategoryUUID = category.UUID
                      )";

        /// <summary>
        /// Adds one entry to sqlPars and returns BASE_SQL with the category condition filled in and
        /// the {0} and {1} slots still open for the caller.
        /// </summary>
        protected virtual string getBaseSql(Repository repo, List<string> sqlPars, string category)
        {
            // sqlPars is meant to be empty on entry, so this value always takes index 0, and
            // conditions that createSqlFiltr appends later refer to indices from 1 upward.
            sqlPars.Add(string.IsNullOrEmpty(category) ? "xxx" : category);

            // The anchor row pairs every tree node with its own UserKey as SubTreeRoot, and the
            // recursive part passes that root down to each child. Filtering on SubTreeRoot
            // therefore returns the node whose UserKey equals the category plus all of its
            // descendants.
            var categoryUUIDs = RepositoryHelper.ExecuteQuery(repo,
                "WITH CategorySubTree AS (\r\n    SELECT cc.UserKey as SubTreeRoot,\r\n            cc.UUID\r\n            FROM [{0}.Tree] cc\r\nUNION ALL\r\n    SELECT cst.SubTreeRoot, cc.UUID\r\n        FROM [{0}.Tree] cc\r\n        INNER JOIN CategorySubTree cst ON cst.UUID = cc.ParentUUID\r\n)\r\n    SELECT cst.UUID\r\n    FROM CategorySubTree cst\r\n    WHERE cst.SubTreeRoot = {{0}}".FormatWith("base"),
                category)
                .Select(it => it["UUID"] as string)
                .ToArray();


            // A product qualifies when its own TreeUUID or one of its linked categories is among
            // the collected nodes. The UUIDs are written into the SQL text, not passed through
            // sqlPars.
            var filterByTreeQueryPart = $" ( p.TreeUUID in ('{categoryUUIDs.Join("','")}') OR ( {MULTICATEGORY_SQL.FormatWith(" t.UUID in ('" + categoryUUIDs.Join("','") + "') ")} ) ) ";

            return BASE_SQL.FormatWith(filterByTreeQueryPart);
        }

        /// <summary>
        /// Normalises postModel in place, so Index calls it before anything reads the model.
        /// </summary>
        protected virtual void checkPostModel(FilterModel postModel)
        {
            foreach (var key in postModel.p.Keys.ToArray())
            {
                // A single comma-joined value becomes separate values, e.g. ["red,blue,"] becomes
                // ["red","blue"], and empty pieces are dropped.
                if (postModel.p[key].Length == 1 && postModel.p[key][0].Contains(","))
                    postModel.p[key] = postModel.p[key][0].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            }
            if (!String.IsNullOrEmpty(postModel.t))
                postModel.t = HttpUtility.UrlDecode(HttpUtility.HtmlDecode(postModel.t));
        }

        /// <summary>
        /// This is an iterator, so its queries run only when the result is enumerated, and again on
        /// each further enumeration.
        /// </summary>
        protected virtual IEnumerable<IFilterGroup> createGroups(Repository repo, FilterModel postModel, string category)
        {

            var sqlPars = new List<string>();

            var baseSql = getBaseSql(repo, sqlPars, category);

            var sql = string.Format(baseSql, "p.UUID", " 0=0 ");

            // Collects every parameter value stored for the category's products, so each group
            // below lists only values that actually occur.
            sql = $"select pp.ParameterUUID, pp.Value from [base.ProductParameter] pp where pp.ProductUUID in ( {sql} )";

            var parameterValues = RepositoryHelper.ExecuteQuery(repo, sql, sqlPars.ToArray())
                .Select(it => new { ParameterUUID = it.GetValue<string>("ParameterUUID"), Value = it.GetValue<string>("Value") }).ToArray();


            sql = string.Format(baseSql, "p.UUID", " 0=0 ");

            // Selects the parameters with FilterType above 10 that at least one product in the
            // category uses, highest Sequence first.
            sql = string.Format(@"select distinct par.UUID as parUUID, par.Sequence
from [base.Parameter] par
join [base.ProductParameter] pp on par.UUID = pp.ParameterUUID
where ISNULL(par.FilterType,0)>10 and pp.ProductUUID IN ( {0} ) order by par.Sequence desc", sql);
            
            // Quotes each parameter and substitutes it into the query text, giving the view a
            // readable copy of the query.
            this.ViewBag.Sql2 = string.Format(sql, sqlPars.Select(it => $"'{it}'").ToArray());

            var groups = RepositoryHelper.ExecuteQuery(repo, sql, sqlPars.ToArray()).ToArray();

            foreach (var dataGrp in groups)
            {
                var par = RepositoryHelper.GetObject<Parameter>(repo, dataGrp["parUUID"] as string);
                if (par != null)
                {
                    var grp = Kooboo.CMS.Common.Runtime.EngineContext.Current.ContainerManager.Resolve<IFilterGroup>("FilterGroup");
                    // The group key comes from the trimmed title and is the key that
                    // createSqlFiltr and the selection check look up in postModel.p.
                    grp.Key = par.Title.Trim().FormatAsClassname();
                    grp.Title = par.Title;
                    grp.ParameterUUID = par.UUID;
                    grp.Type = par.FilterType ?? 0;
                    grp.Min = 0M;
                    grp.Max = 100M;

                    // Values are stored one per line in par.Values. Because the split uses both
                    // newline characters with empty entries removed, CRLF and LF text give the
                    // same list.
                    var items = par.Values.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                        .Where(it => parameterValues.Any(pv => pv.ParameterUUID == par.UUID && pv.Value == it))
                        .Select(parVal =>
                        {
                            var k = parVal.Trim().FormatAsClassname();
                            // An item is marked selected when postModel.p holds the group key and
                            // its values include the item's formatted key.
                            return grp.AddItem(k, parVal, postModel.p.ContainsKey(grp.Key) && postModel.p[grp.Key].Contains(k));
                        })
                        .ToArray();

                    sql = string.Format(baseSql, "p.UUID", " 0=0 ");

                    sql = string.Format(@"select distinct par.UUID as parUUID, par.Sequence
from [base.Parameter] par
join [base.ProductParameter] pp on par.UUID = pp.ParameterUUID
where ISNULL(par.FilterType,0)>10 and pp.ProductUUID IN ( {0} ) order by par.Sequence desc", sql);


                    // For numeric parameters, Min and Max become the smallest and largest item
                    // titles that parse as decimals, e.g. "10", "25", "n/a" give 10 and 25.
                    // Otherwise they stay at 0 and 100.
                    if (par.TypeEnumValue == Parameter.TypeEnum.Number && items.Any())
                    {
                        var vals = items.Select(it => it.Title.ChangeTypeWithoutError<Nullable<decimal>>()).Where(it => it.HasValue);
                        if (vals.Any())
                        {
                            grp.Min = vals.Min() ?? grp.Min;
                            grp.Max = vals.Max() ?? grp.Max;
                        }
                    }
                    yield return grp;
                }
            }
        }


        /// <summary>
        /// Normalises the posted model, builds the category's groups, then clears or sets the
        /// shared "catalog" user filter before rendering the chosen view with postModel.
        /// </summary>
        public virtual ActionResult Index(FilterModel postModel, string viewName, int page = 1, bool filterText = true, bool filterPrice = true)
        {
            checkPostModel(postModel);

            var category = ControllerHelper.GetParam<string>(base.Request, "category", null);
            this.ViewBag.Category = category;

            var site = Site.Current ?? Page_Context.Current.PageRequestContext.Site;
            var repo = site.GetRepository().AsActual();

            var groups = createGroups(repo, postModel, category);
            this.ViewBag.Groups = groups;

            // With nothing posted, the catalog filter is reset to null, so the catalog shows the
            // unfiltered list.
            if (!postModel.AnyPostedItems)
                ListWithDetailController<CatalogListModel, CatalogConfig, Product>.SetUserFilter("catalog", null);
            else
            {
                var sqlPars = new List<string>();

                // A fresh sqlPars list is needed here so that getBaseSql takes index 0 before
                // createSqlFiltr appends its values.
                var baseSql = getBaseSql(repo, sqlPars, category);

                var filterSql = createSqlFiltr(postModel, sqlPars, groups);

                baseSql = string.Format(baseSql, " p.UUID ", filterSql);
                this.ViewBag.Sql = baseSql;

                var filter = UserFilter.Resolve();
                // The product query becomes a UUID subquery under the condition name
                // "left-filter", and sqlPars supplies its parameter values.
                filter.AddCondition("left-filter", $" UUID in ( {baseSql} )", sqlPars.Cast<object>().ToArray());
                ListWithDetailController<CatalogListModel, CatalogConfig, Product>.SetUserFilter("catalog", filter);

            }

            var viewPath = ElvavexViewHelper.GetViewPath(base.ControllerContext, site, false, viewName, "Index");



            this.ViewBag.FilterText = filterText;
            this.ViewBag.FilterPrice = filterPrice;

            return View(viewPath, postModel);
        }


        /// <summary>
        /// Appends the posted price, text and parameter conditions to sqlPars-backed SQL. Each
        /// value is referenced as {n}, where n is sqlPars.Count just before that value is added.
        /// </summary>
        protected virtual string createSqlFiltr(FilterModel postModel, List<string> sqlPars, IEnumerable<IFilterGroup> groups)
        {
            var filterSql = new StringBuilder();

            // Starting with " 0=0 " lets every later clause begin with AND, even when nothing is
            // posted.
            filterSql.Append(" 0=0 ");
            if (postModel.PriceFrom.HasValue)
            {
                // A product passes if either its own price or a variant price meets the bound, and
                // a missing variant price counts as 0.
                filterSql.AppendFormat(" AND ( p.PriceWithVat >= {{{0}}} OR ISNULL(v.PriceWithVat,0) >= {{{0}}} ) ", sqlPars.Count);
                sqlPars.Add(postModel.PriceFrom.Value.ToString());
            }
            if (postModel.PriceTo.HasValue)
            {
                filterSql.AppendFormat(" AND ( p.PriceWithVat <= {{{0}}} OR ISNULL(v.PriceWithVat,0) <= {{{0}}} ) ", sqlPars.Count);
                sqlPars.Add(postModel.PriceTo.Value.ToString());
            }
            if (!string.IsNullOrWhiteSpace(postModel.t))
            {
                filterSql.AppendFormat(" AND ( p.Title LIKE {{{0}}} OR p.Code LIKE {{{0}}} OR v.Title LIKE {{{0}}} OR v.Code LIKE {{{0}}} ) ", sqlPars.Count);
                sqlPars.Add($"%{postModel.t}%");
            }

            // The counter gives each EXISTS subquery its own aliases (pp1/par1, pp2/par2, …), so
            // several parameter conditions can sit in one WHERE clause.
            int p = 1;
            foreach (var post in postModel.p)
            {
                var pt = postType.defaut;

                var key = post.Key;

                // A ".f" or ".t" suffix marks a lower or upper bound, e.g. "weight.f" becomes key
                // "weight" with fromValue, and a key without a suffix matches listed values.
                if (key.EndsWith(".f"))
                {
                    pt = postType.fromValue;
                    key = key.Substring(0, key.Length - 2);
                }
                if (key.EndsWith(".t"))
                {
                    pt = postType.toValue;
                    key = key.Substring(0, key.Length - 2);
                }

                // Keys that match no group and entries with no values add no condition.
                var grp = groups.FirstOrDefault(it => it.Key == key);
                if (grp == null) continue;

                var postValues = post.Value;
                if (postValues.Any() == false)
                    continue;

                filterSql.AppendFormat(" AND EXISTS( select pp{0}.UUID from [base.ProductParameter] pp{0}, [base.Parameter] par{0} where par{0}.UUID=pp{0}.ParameterUUID AND pp{0}.ProductUUID=p.UUID AND par{0}.UUID = '{1}' AND ( ", p, grp.ParameterUUID);
                switch (pt)
                {
                    case postType.defaut:
                        var first = true;
                        // Posted values are compared with item keys, but the SQL compares the
                        // stored Value with the item's Title, so the formatted key is turned back
                        // into the original text.
                        foreach (var item in grp.GetItems())
                            if (postValues.Any(it => it == item.Key))
                            {
                                if (first) first = false;
                                else filterSql.Append(" OR ");
                                filterSql.AppendFormat(" pp{0}.Value = {{{1}}} ", p, sqlPars.Count);
                                sqlPars.Add(item.Title);
                            }
                        break;
                    case postType.fromValue:
                        // Only the first posted value is used, and if it does not parse the bound
                        // falls back to the group's Min (or Max below).
                        var fromValue = post.Value.First().ReplaceDecimalSeparator().ChangeTypeWithoutError<Decimal>(grp.Min);
                        // The bound is written into the SQL text rather than sqlPars. Stored
                        // values that do not convert to numeric become -1000000 here and 1000000
                        // below, so they fail the comparison.
                        filterSql.AppendFormat(" isnull(TRY_CONVERT(numeric,pp{0}.Value),-1000000) >= {1} ", p, fromValue.ToString().ReplaceDecimalSeparator("."));
                        break;
                    case postType.toValue:
                        var toValue = post.Value.First().ReplaceDecimalSeparator().ChangeTypeWithoutError<Decimal>(grp.Max);
                        filterSql.AppendFormat(" isnull(TRY_CONVERT(numeric,pp{0}.Value),1000000) <= {1} ", p, toValue.ToString().ReplaceDecimalSeparator("."));
                        break;
                }
                // The two closing parentheses end the value condition group and the EXISTS
                // subquery opened above.
                filterSql.Append(" ) ");
                filterSql.Append(" ) ");

                p++;
            }

            return filterSql.ToString();
        }

        /// <summary>
        /// Picks the comparison that createSqlFiltr builds for a posted key: defaut matches listed
        /// values, fromValue and toValue compare against a numeric bound.
        /// </summary>
        protected enum postType { defaut = 0, fromValue = 1, toValue = 2, }

        /// <summary>
        /// Returns, as JSON, the number of distinct products that match the posted filter in the
        /// category, or 0 when the query returns no row.
        /// </summary>
        [HttpPost]
        public virtual ActionResult FilterCount(FilterModel postModel, string category)
        {
            var ret = new JsonResultData(ModelState);


            if (ModelState.IsValid)
            {
                ret.RunWithTry(resultData =>
                {
                    var sqlPars = new List<string>();

                    // This action uses the repository named "base" directly instead of resolving
                    // the current site.
                    var repo = new Repository("base").AsActual();

                    // getBaseSql must run before createSqlFiltr so that the category takes index 0
                    // of sqlPars.
                    var baseSql = getBaseSql(repo, sqlPars, category);
                    var groups = createGroups(repo, postModel, category);

                    var filterSql = createSqlFiltr(postModel, sqlPars, groups);

                    baseSql = string.Format(baseSql, " count(distinct p.UUID) as cnt ", filterSql);

                    var data = RepositoryHelper.ExecuteQuery(repo, baseSql, sqlPars.Cast<object>().ToArray());

                    resultData.Model = data == null || !data.Any() ? 0 : Convert.ToInt32(data.First()["cnt"]);
                });
            }
            return Json(ret);
        }
    }
}
