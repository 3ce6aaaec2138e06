using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Elvavex.Helpers;
using Elvavex.Models.DataSources;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;
using Elvavex.Models.Metadata;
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

        /// <summary>
        /// A saved copy of the category (schema Tree) in its folder, titled "... kopie".
        /// </summary>
        public virtual TextContent CopyCategory(string repositoryName, string uuid)
        {
            var repository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(repositoryName, false);
            var category = SqlTextContentProvider.Get(repository, "Tree", uuid);
            if (category == null) throw new Exception("Kategorie '" + uuid + "' neexistuje.");
            var copy = new TextContent(repository.Name, "Tree", category.FolderName);
            Elvavex.Models.Contents.ElvavexContentWrapper.CopyFields(category, copy);
            copy["Title"] = category.GetValue<string>("Title", "") + " kopie";
            SqlTextContentProvider.Save(copy);
            return copy;
        }

        /// <summary>A saved copy of the product with copies of its images and parameters.</summary>
        public virtual Product CopyProduct(string repositoryName, string uuid)
        {
            var repository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(repositoryName, false);
            var product = repository.GetObject<Product>(uuid);
            if (product == null) throw new Exception("Produkt '" + uuid + "' neexistuje.");
            var copy = ServiceFactory.ShopService.CloneProduct(product);
            copy.Save(repository);
            return copy;
        }

        /// <summary>
        /// The feed's category text of the product: the path of the category its field (such as
        /// HeurekaTree) names, in the field's tree; without one, the path of its catalogue category.
        /// </summary>
        public virtual string GetXmlCategoryText(Product product, string fieldName, string separator)
        {
            var text = categoryPath(product, fieldName, separator);
            return string.IsNullOrEmpty(text) ? categoryPath(product, "TreeUUID", separator) : text;
        }

        protected virtual string categoryPath(Product product, string fieldName, string separator)
        {
            var uuid = product.GetValue<string>(fieldName, null);
            var source = typeof(ProductMetadata).GetProperty(fieldName).GetCustomAttribute<DataSourceWithParamsAttribute>();
            if (string.IsNullOrEmpty(uuid) || source == null) return "";
            var tree = (ElvavexContentDatasource)Activator.CreateInstance(source.DataSourceType, source.Parameters.Cast<object>().ToArray());
            return tree.GetText(product.GetRepository(), uuid, separator);
        }
    }
}
