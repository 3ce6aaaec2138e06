using System.Collections.Generic;
using System.Linq;
using EvvoLio.Models.Contents;
using Kooboo.CMS.Common.Runtime.Dependency;

namespace EvvoLio.Services
{
    /// <summary>
    /// Catalogue tasks: product variants, copies of products and categories, and feed texts.
    /// </summary>
    [Dependency(typeof(CatalogService), ComponentLifeStyle.Singleton, Order = 1)]
    public class CatalogService
    {
        /// <summary>
        /// The main product and the products that are its variants (ProductAsVariant), whichever of
        /// them is given.
        /// </summary>
        public virtual IEnumerable<Product> GetAllProductVariants(Product product)
        {
            var views = ServiceFactory.ShopService.GetVariantsListViewModel(product.UUID, product.RepositoryName);
            if (views == null) return new[] { product };
            return views.Select(it => it.Product).Where(it => it != null);
        }
    }
}
