/*
 * Declares the display groups of the Product schema form, each with a name and a number. It also
 * drops the Price and PriceWithVat columns after the base filter has run.
 */
using EvvoLio.Models.Contents;
using Elvavex.Models.Metadata;
using Kooboo.CMS.Form;
using Kooboo.CMS.Sites.Models;
using System;
using System.Collections.Generic;
using System.Web;

namespace EvvoLio.Models.Contents
{
    public class ProductDisplayAttribute : SchemaDisplayAttributeBase
    {
        public ProductDisplayAttribute() : base("Product")
        {
        }

        public override IEnumerable<DisplayGroup> GetGroups()
        {
            yield return new DisplayGroup("General fields", 1, true, true);
            yield return new DisplayGroup("Prices", 2);
            yield return new DisplayGroup("DeliveryPrices", 3);
            yield return new DisplayGroup("Texts", 4);
            yield return new DisplayGroup("Variants", 100);
            yield return new DisplayGroup("Parameters", 110);
            yield return new DisplayGroup("Images", 120);
            yield return new DisplayGroup("Seo", 130); 
        }

        public override void FilterColumns(Dictionary<string, IColumn> items, Boolean isUpdate)
        {
            // The base filter runs first, so these removals apply to whatever columns it leaves.
            base.FilterColumns(items, isUpdate);


            // Price and PriceWithVat are removed here whether isUpdate is true or false. Removing
            // a key that is already absent has no effect on a Dictionary.
            items.Remove("Price");
            items.Remove("PriceWithVat");

        }
    }
}
