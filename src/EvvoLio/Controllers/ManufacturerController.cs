/*
 * Lists manufacturers and can narrow the list to those that have products in a category subtree.
 * CreateModel reads a request value naming another request key, and that key's value is the tree
 * UserKey. filterByTree runs a recursive query over the tree and restricts the model to the
 * manufacturer UUIDs it finds.
 */
using Elvavex.Controllers;
using Elvavex.Helpers;
using Elvavex.Models;
using Elvavex.Services;
using EvvoLio.Cms.Config;
using EvvoLio.Models;
using EvvoLio.Models.Contents;
using Kooboo.CMS.Content.Query.Expressions;
using System.Linq;

namespace EvvoLio.Controllers
{
    public class ManufacturerController : ListWithDetailController<ManufacturerListModel, ManufacturerConfig, Manufacturer>
    {
        protected virtual void filterByTree(ManufacturerListModel model, string treeUserKey)
        {
            // The CTE yields the node whose UserKey is the parameter and all nodes under it.
            // Products are joined by their own TreeUUID or by a category link, and only distinct,
            // non-empty ManufacturerUUIDs are kept.
            var sql = @"WITH CategorySubTree AS (
    SELECT cc.UserKey as SubTreeRoot,
            cc.UUID
            FROM [{0}.Tree] cc
UNION ALL
    SELECT cst.SubTreeRoot, cc.UUID
        FROM [{0}.Tree] cc
        INNER JOIN CategorySubTree cst ON cst.UUID = cc.ParentUUID
)
	SELECT DISTINCT pr.ManufacturerUUID as mUUID
	FROM CategorySubTree cst
	LEFT JOIN [base.__ContentCategory] cc ON cc.CategoryUUID = cst.UUID
	LEFT JOIN [{0}.Product] pr ON pr.TreeUUID = cst.UUID OR pr.UUID = cc.UUID
	WHERE cst.SubTreeRoot = {{0}} AND
		pr.ManufacturerUUID IS NOT NULL AND
		pr.ManufacturerUUID != ''".FormatStr($"{ServiceFactory.DataRepository.GetRepository("", false).Name}");

            var items = RepositoryHelper.ExecuteQuery(ServiceFactory.DataRepository.GetRepository("", false), sql, treeUserKey);

            var uuids = items.Select(it => it["mUUID"] as string).ToArray();

            // The found UUIDs go to updateProductFilter before the list filter is added.
            updateProductFilter(uuids);

            model.AddFilter(new WhereInExpression("UUID", uuids));
        }

        /// <summary>
        /// Virtual hook that receives the allowed manufacturer UUIDs. It does nothing in this
        /// class.
        /// </summary>
        protected virtual void updateProductFilter(string[] allowedManufacturers)
        {
        }

        protected override ManufacturerListModel CreateModel(string moduleKey, bool defaultIfEmpty = true)
        {
            var model = base.CreateModel(moduleKey, defaultIfEmpty);

            // The lookup takes two steps: filterByTreeParamName=cat with cat=shoes leads to
            // filterByTree(model, "shoes"), and an empty value at either step leaves the model
            // unfiltered.
            var param = ControllerHelper.GetRequestAllValue<string>(this.ControllerContext.RequestContext, "filterByTreeParamName");
            if (!string.IsNullOrEmpty(param))
            {
                var treeKey = ControllerHelper.GetRequestAllValue<string>(this.ControllerContext.RequestContext, param);
                if (!string.IsNullOrEmpty(treeKey))
                {
                    filterByTree(model, treeKey);
                }
            }

            return model;
        }
    }
}
