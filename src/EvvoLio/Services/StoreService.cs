/*
 * Runs a quick product search for one repository, registered as a singleton. QuickFind sets
 * Repository.Current and runs raw SQL matching the term anywhere in a product's title or code. It
 * turns each row into a QuickFindResult whose label combines the code, titles and a coloured stock
 * note.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Kooboo.CMS.Content.Query.Expressions;
using EvvoLio.Models;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Common.Runtime.Dependency;
using Elvavex.Helpers;
using System.Web.Mvc;

namespace EvvoLio.Services
{
	[Dependency(typeof(StoreService), ComponentLifeStyle.Singleton, Order = 1)]
	public class StoreService
	{
		public StoreService()
		{
		}

		public virtual IEnumerable<QuickFindResult> QuickFind(string term, string repositoryName)
		{
			var repo = new Repository(repositoryName).AsActual();
			Repository.Current = repo;

			// The left join yields one row per variant, or a single row with null variant columns
			// for a product without variants.
			var sql = @"select
                        p.UUID as productUUID,
                        v.UUID as variantUUID,
                        p.Title as productTitle,
                        v.Code as variantCode,
                        p.Code as productCode,
                        v.Title as variantTitle,
                        p.PriceWithVat as price,
                        p.Image as image,
                        isnull(isnull(v.Amount, p.Amount),0) as amount
                        from [base.Product] p
                        left join [base.ProductVariant] v on v.ProductUUID = p.UUID
                        WHERE ((p.Title LIKE  {0} ) OR (p.Code LIKE  {0} )) ";

			// The term is wrapped in % wildcards and passed as the query's {0} argument. The label
			// uses the variant code when it is non-empty, otherwise the product code. Amounts
			// above zero show green "skladem", and the rest show red "není skladem".
			return repo.ExecuteQuery(sql, "%{0}%".FormatWith(term)).Select(it => new QuickFindResult {
				label = string.Format("({1}) {0} {2} {3} ",
				    it["productTitle"],
				    String.IsNullOrEmpty((string)it["variantCode"]) ? it["productCode"] : it["variantCode"],
				    it["variantTitle"],
				    Convert.ToDouble(it["amount"]) > 0 ? String.Format("<span style='color: green;'>skladem: {0:N0}</span>", it["amount"]) : "<span style='color: red;'>není skladem</span>"
				),
				productUUID = (string)it["productUUID"],
				variantUUID = (string)it["variantUUID"],
				price = (decimal?)it["price"],
				amount = (decimal?)it["amount"],
				image = (string)it["image"]
			});
		}
	}
}
