/*
 * Cleans up ProductVariant records before a product is deleted. If the product is the parent of
 * any variants, the product linked to the first of them becomes the new parent: variants pointing
 * at that linked product are deleted and the rest are moved under it. Otherwise the product is
 * treated as a variant's product, and every variant linked to it is deleted.
 */
using Elvavex.Helpers;
using Elvavex.Models.Contents;
using Elvavex.Services;
using Elvavex.SystemOverride;
using EvvoLio.Models.Contents;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Sites.Extension;
using Kooboo.CMS.Sites.Models;
using System.Linq;

namespace EvvoLio.Cms
{
    public static class ContentEvents
    {
        public static void OnProductPreDelete(ContentEventEventArgs args)
        {
            var repository = ServiceFactory.DataRepository.GetRepository(args.Content.Repository, false);
            var baseQuery = repository.GetQueryForSchema("ProductVariant");

            var relatedVariants = baseQuery.WhereEquals("ProductUUID",args.Content.UUID).CastTo<ProductVariant>();

            if(relatedVariants.Any())
            {
                // The first variant's VariantProduct becomes the new parent: with variants A→P1
                // and B→P2, A is deleted and B is re-parented to P1; if P1 is null, every variant
                // is deleted.
                var product = relatedVariants.First().VariantProduct;
             
                foreach (var variant in relatedVariants)
                {
                    if(product == null || variant.VariantProductUUID == product.UUID)
                        variant.Delete();
                    else
                    {
                        variant.ProductUUID = product.UUID;
                        variant.Save();
                    }
                }
            }
            else
            {
                // Reached only when nothing names this content as parent, so it may itself be a
                // variant's own product.
                relatedVariants = baseQuery.WhereEquals("VariantProductUUID", args.Content.UUID).CastTo<ProductVariant>();

                foreach (var variant in relatedVariants)
                    variant.Delete();
            }
           
        }
    }
}
