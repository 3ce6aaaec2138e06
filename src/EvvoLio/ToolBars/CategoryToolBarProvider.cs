/*
 * Supplies the categories page of the shopadmin backend in EvvoLioModule with a toolbar holding
 * one duplicate-category button.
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
    /// Registered as a singleton, so the button list is built once and reused.
    /// </summary>
    [Dependency(typeof(IToolbarProvider), ComponentLifeStyle.Singleton, Key = "EvvoLio.ToolBars.CategoryToolBarProvider")]
    public class CategoryToolBarProvider : ElvavexToolBarProvider
    {
        public CategoryToolBarProvider()
            : base("EvvoLioModule", "shopadmin", "categories")
        {
            // Shown only when exactly one row is checked, it posts via Ajax to ShopAdmin's
            // CopyCategory after a localized confirmation, and the duplicate icon is set on the
            // returned button.
            addButton(new MvcRoute() { Area = "EvvoLioModule", Action = "CopyCategory", Controller = "ShopAdmin" }, "Vytvořit kopii", new Dictionary<string, object>() { { "data-show-on-check", "Single" }, { "data-command-type", "AjaxPost" }, { "data-confirm", "Opravdu chcete vytvořit kopii vybrané kategorie?".Localize("Backend") } }, "").IconClass = ElvavexViewHelper.IconImageClass(IconImagePredefined.Duplicate);

        }
    }
}
