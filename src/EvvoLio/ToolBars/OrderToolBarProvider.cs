/*
 * Builds the orders-page toolbar for the shopadmin backend of EvvoLioModule from the current
 * site's eshop configuration. Its constructor adds one state-change button per configured order
 * state, then a new-order button and a print button, all routed to OrderAdmin actions.
 */
using Elvavex.Helpers;
using Elvavex.ToolBars;
using EvvoLio.Controllers;
using EvvoLio.Services;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Sites.Extension.UI;
using Kooboo.CMS.Sites.Extension.UI.TopToolbar;
using Kooboo.CMS.Sites.Models;
using Kooboo.Globalization;
using System.Collections.Generic;

namespace EvvoLio.ToolBars
{
    /// <summary>
    /// Transient rather than singleton because the buttons depend on Site.Current and its config,
    /// which one shared instance would read only once.
    /// </summary>
    [Dependency(typeof(IToolbarProvider), ComponentLifeStyle.Transient, Key = "EvvoLio.ToolBars.OrderToolBarProvider")]
    public class OrderToolBarProvider : ElvavexToolBarProvider
    {
        public OrderToolBarProvider()
            : base("EvvoLioModule", "shopadmin", "orders")
        {
            // Without a current site no buttons are added and the toolbar stays empty.
            if (Site.Current != null)
            {
                var config = ServiceFactory.ShopService.GetConfig(Site.Current, "eshop");

                foreach (var state in config.OrderStates)
                {
                    // For example, three configured states give three buttons, each posting the
                    // checked orders with its own state UUID as orderState.
                    addButton(new MvcRoute() { Area = "EvvoLioModule", Action = "ChangeMultiOrderState", Controller = "OrderAdmin", RouteValues= new Dictionary<string, object>() { { "orderState", state.UUID } } }, state.Title, new Dictionary<string, object>() { { "data-show-on-check", "Any" }, { "data-command-type", "AjaxPost" }, { "data-confirm", "Opravdu chcete změnit stav objednávek?".Localize("Backend") }, { "class", "admin-create-order-button" } }, "Změnit stav objednávek".Localize("Editors"));
                }

                // Needs no checked rows; it passes the site name, neworder=true and the eshop
                // module key.
                addButton(new MvcRoute() { Area = "EvvoLioModule", Action = "CreateNewOrder", Controller = "OrderAdmin", RouteValues = new Dictionary<string, object>() { { "siteName", Site.Current.FullName }, { "neworder", true }, { "ModuleKey", "eshop" } } }, "Nová objednávka", new Dictionary<string, object>() { { "data-confirm", "Opravdu chcete vytvořit novou objednávku?".Localize("Backend") } }, null).IconClass = ElvavexViewHelper.IconImageClass(IconImagePredefined.Document);

                // Posts any checked orders to PrintOrders via Ajax.
                addButton(new MvcRoute() { Area = "EvvoLioModule", Action = "PrintOrders", Controller = "OrderAdmin", RouteValues = new Dictionary<string, object>() { { "siteName", Site.Current.FullName }, { "ModuleKey", "eshop" } } }, "Tisk", new Dictionary<string, object>() { { "data-show-on-check", "Any" }, { "data-command-type", "AjaxPost" } }, null).IconClass = ElvavexViewHelper.IconImageClass(IconImagePredefined.Print);
                
            }
        }
    }
}
