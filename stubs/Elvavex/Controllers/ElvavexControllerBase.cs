// Stand-in for the Elvavex platform (Elvavex.Controllers): the base of the module's admin and
// shop controllers.
using System.Web.Mvc;
using Elvavex.Helpers;
using Kooboo.CMS.Sites.Models;

namespace Elvavex.Controllers
{
    public class ElvavexControllerBase : Controller
    {
        /// <summary>The platform's admin controllers run in the host admin's culture.</summary>
        protected override void OnAuthorization(AuthorizationContext filterContext)
        {
            base.OnAuthorization(filterContext);
            Kooboo.CMS.Web.Authorizations.AuthorizationAttribute.UseAdminCulture();
        }

        /// <summary>The request's site.</summary>
        public Site Site
        {
            get { return Site.Current; }
        }

        public string GetViewPath(Site site, string viewName)
        {
            return ElvavexViewHelper.GetViewPath(ControllerContext, site, viewName);
        }
    }
}
