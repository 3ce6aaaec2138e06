/*
 * Supplies the products page of the shopadmin backend in EvvoLioModule with a toolbar holding one
 * duplicate-product button.
 */
using Elvavex.Helpers;
using Elvavex.ToolBars;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Sites.Extension.UI;
using Kooboo.CMS.Sites.Extension.UI.TopToolbar;
using Kooboo.Globalization;
using System.Collections.Generic;

namespace EvvoLio.ToolBars
{
    /// <summary>
    /// A singleton, since the button list does not depend on the current site.
    /// </summary>
    [Dependency(typeof(IToolbarProvider), ComponentLifeStyle.Singleton, Key = "EvvoLio.ToolBars.ProductToolBarProvider")]
    public class ProductToolBarProvider : ElvavexToolBarProvider
    {
        public ProductToolBarProvider()
            : base("EvvoLioModule", "shopadmin", "products")
        {
            // Visible only with exactly one checked row, it posts via Ajax to ShopAdmin's
            // CopyProduct after a localized confirmation.
            addButton(new MvcRoute() { Area = "EvvoLioModule", Action = "CopyProduct", Controller = "ShopAdmin" }, "Vytvořit kopii", new Dictionary<string, object>() { { "data-show-on-check", "Single" }, { "data-command-type", "AjaxPost" }, { "data-confirm", "Opravdu chcete vytvořit kopii vybraného produktu?".Localize("Backend") } }, "").IconClass = ElvavexViewHelper.IconImageClass(IconImagePredefined.Duplicate);
        }
    }
}
