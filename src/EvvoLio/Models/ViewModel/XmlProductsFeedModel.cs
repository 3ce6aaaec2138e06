/*
 * Data for an XML product feed: the source repository, folder, view, filter and site, plus the
 * product list. Its helpers give the first product, choose which variants to list and load the
 * shop configuration of the site.
 */
using Kooboo.CMS.Sites.Models;
using EvvoLio.Models.Contents;
using EvvoLio.Cms.Config;
using EvvoLio.Services;
using System.Collections.Generic;
using System.Linq;
using Kooboo.CMS.Common.Persistence.Non_Relational;

namespace EvvoLio.Models.ViewModel
{
    public class XmlProductsFeedModel
    {
        public string RepositoryName { get; set; }
        public string FolderName { get; set; }
        public string ViewName { get; set; }
        public string Filter { get; set; }
        public string SiteName { get; set; }
        public IEnumerable<Product> Products { get; set; }

        public Product T
        {
            get
            {
                // First throws when Products is empty, and Products must not be null.
                return this.Products.First();
            }
        }
        public IEnumerable<ProductVariant> GetTextVariants(Product product)
        {
            // Returns the variants only when there is at least one and none of them points to a
            // separate variant product.
            if (product.Variants.Any() && product.Variants.All(it => string.IsNullOrEmpty(it.VariantProductUUID)))
            {
                return product.Variants;
            }
            else
            {
                // Otherwise returns a one-element array holding null, so a loop over the result
                // runs once with a null variant.
                return new ProductVariant[1];
            }
        }

        public ShopConfig GetConfig()
        {
            // Builds the site from SiteName, takes its actual instance and reads its "eshop" shop
            // configuration.
            var site = new Site(this.SiteName).AsActual();
            return ServiceFactory.ShopService.GetConfig(site, "eshop");
        }
        
    }
}
