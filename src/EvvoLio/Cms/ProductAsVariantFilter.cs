/*
 * Catalog list filter that, only in ProductAsVariant mode, hides any product that appears as a
 * VariantProductUUID in a ProductVariant row. It does this by adding a raw SQL where clause for
 * the current site's repository.
 */
using Elvavex.SiteModules;
using EvvoLio.Cms.Config;
using EvvoLio.Models;
using EvvoLio.Services;
using Kooboo.CMS.Content.Query.Expressions;
using Kooboo.CMS.Sites.Models;
using System;
using System.Linq;

namespace EvvoLio.Cms
{
    public class ProductAsVariantFilter : ModelFilterBase<CatalogListModel>
    {
        public static string FilterKey = "ProductAsVariantFilter";

        public ProductAsVariantFilter()
            : base()
        {

        }

        public override void ApplyFilter(CatalogListModel model)
        {
            var site = Site.Current;
            ShopConfig shopConfig = ServiceFactory.ShopService.GetConfig(site);
            if (shopConfig.VariantType == ShopVariantType.ProductAsVariant)
            {
                // The is-not-null condition matters because a single NULL in the subquery would
                // make NOT IN match no rows and empty the list.
                string whereClause = String.Format("UUID not in (select v.VariantProductUUID from [{0}.ProductVariant] v where v.VariantProductUUID is not null)", site.Repository);
                model.AddFilter(new WhereClauseExpression(whereClause));
            }
        }
    }
}
