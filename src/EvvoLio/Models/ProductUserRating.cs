/*
 * Product rating that gives the base class selectors for the product's UserRate and UserRateCount.
 * It computes the Bayesian rate by resolving UserRatingService and passing the product's rating
 * with the "Product" schema and those two field names.
 */
#region

using Elvavex;
using Elvavex.Models;
using Elvavex.Models.Contents;
using Elvavex.Services;
using EvvoLio.Models.Contents;
using Kooboo.CMS.Common.Runtime;
using Kooboo.CMS.Common.Runtime.Dependency;
using System.Linq.Expressions;

#endregion

namespace EvvoLio.Models
{
    public class ProductUserRating : UserRating<Product>
    {
        private Product product;
        public ProductUserRating(Product product):base(product, it => it.UserRate, it => it.UserRateCount)
        {
            this.product = product;
        }

        protected override decimal getBayesianRate()
        {
            var userRatingService = EngineContext.Current.Resolve<UserRatingService>();
            return userRatingService.GetBayesianRating(product.UserRating, "Product", "", "UserRate", "UserRateCount");
        }
    }

}
