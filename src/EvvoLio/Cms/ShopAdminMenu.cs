/*
 * Admin menu initializer that names its item "E-shop" before the base authorization-aware
 * initialization runs.
 */
using Kooboo.CMS.Web.Authorizations;
using Kooboo.Web.Mvc.Menu;
using System.Web.Mvc;

namespace EvvoLio.Cms
{
    public class ShopAdminMenu : AuthorizeMenuItemInitializer
    {
        public override MenuItem Initialize(MenuItem menuItem, ControllerContext controllerContext)
        {
            menuItem.Name = "E-shop";
            return base.Initialize(menuItem, controllerContext);
        }
    }
}
