/*
 * Serves product catalog lists on top of the generic list-with-detail controller. AjaxSearch
 * builds a model with a page size of 10 and searches it for the term. It returns caption/URL pairs
 * wrapped in a JSON result object. ActionList builds a list for a view that can be paged, limited
 * to a count and filtered by a product action. The two overrides connect Product's rating data to
 * the base controller's rating flow.
 */
using Elvavex.Cms.Config.Modules;
using Elvavex.Controllers;
using Elvavex.Models;
using Elvavex.Services;
using EvvoLio.Models;
using EvvoLio.Models.Contents;
using Kooboo.CMS.Common.Persistence.Non_Relational;
using Kooboo.CMS.Common.Runtime;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Sites.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Kooboo.CMS.Common;

namespace EvvoLio.Controllers
{
    public class CatalogController : ListWithDetailController<CatalogListModel, CatalogConfig, Product>
    {
        [HttpPost]
        public ActionResult AjaxSearch(string term, string moduleKey, string siteName)
        {
            var result = new JsonResultData(ModelState);
            // The search runs inside RunWithTry, and the wrapper object rather than the raw items
            // is serialized.
            result.RunWithTry((JsonResultData resultData) =>
            {
                var site = new Site(siteName).AsActual();
                var model = CreateModel(moduleKey, true);
                model.Config.PageSize = 10;
                model.Search(term);
                // Each item becomes an anonymous object whose Caption is the product title and
                // whose Value is its URL from the model.
                resultData.Model = model.Items.Select(it => new { Caption = it.Title, Value = model.GetUrl(it) }).ToArray();
            });
            return Json(result);
        }

        public ActionResult ActionList(string moduleKey, string viewName, string actionName, int? count, bool setPaging = true, bool disableTree = true)
        {
            var model = CreateModel(moduleKey, true);

            this.InitModel(model, true, true);
            if (setPaging)
                this.SetPaging(model);

            // The limit applies only to a positive count; a null, zero or negative count leaves
            // the model unchanged by this step.
            if (count.HasValue && count > 0) model.Take(count.Value);
            if (!string.IsNullOrEmpty(actionName))
            {
                // Matches products whose ProductAction field contains the action name followed by
                // the literal text [=|], so "sale" becomes "sale[=|]".
                model.AddFilter(new Kooboo.CMS.Content.Query.Expressions.WhereContainsExpression("ProductAction", actionName + "[=|]"));
            }
            // Passes the requested viewName, plus the configured view name as the third argument,
            // which falls back to "List" when the configured name is null.
            return this.ModelView(model, viewName, model.Config.ViewName ?? "List");
        }

        /// <summary>
        /// Resolves a rating service scoped to the current repository's name. It updates the
        /// UserRate and UserRateCount values held in the product's UserRating. It then returns the
        /// new totals together with the average that UpdateRating produced.
        /// </summary>
        protected override object updateUserRating(Product target, decimal rating)
        {
            var rs = EngineContext.Current.Resolve<UserRatingService>(new Kooboo.CMS.Common.Runtime.Parameter("repositoryName", Repository.Current.Name));
            var avg = rs.UpdateRating(target.UserRating, rating, "Product", "", "UserRate", "UserRateCount");
            // Saving after UpdateRating persists the changed rating values together with the
            // product.
            target.Save();
            return new
            {
                UserRate = target.UserRating.UserRate,
                UserRateCount = target.UserRating.UserRateCount,
                AvgRating = avg
            };
        }

        protected override UserRating<Product> getUserRating(Product target)
        {
            // A missing product yields null rather than throwing.
            if (target == null)
                return null;
            return target.UserRating;
        }
    }
}
