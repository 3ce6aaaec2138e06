// Stand-in for Kooboo CMS 4's admin sign-in (Kooboo.CMS.Web.Authorizations): the admin signs in
// with HTTP basic authentication as the user and password of the appSettings Kooboo.AdminUser and
// Kooboo.AdminPassword, and holds every permission a module registered. Without a permission name
// the attribute only asks for the admin, as the host's own admin pages do.
using System;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Kooboo.CMS.Account.Services;
using Kooboo.CMS.Common.Runtime;
using Kooboo.Web.Mvc.Menu;

namespace Kooboo.CMS.Web.Authorizations
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class AuthorizationAttribute : FilterAttribute, IAuthorizationFilter
    {
        public string AreaName { get; set; }
        public string Group { get; set; }
        public string Name { get; set; }

        /// <summary>True when the request carries the admin's credentials.</summary>
        public static bool IsAdmin(HttpContextBase context)
        {
            var header = context.Request.Headers["Authorization"];
            var user = ConfigurationManager.AppSettings["Kooboo.AdminUser"];
            if (string.IsNullOrEmpty(header) || string.IsNullOrEmpty(user) || !header.StartsWith("Basic ")) return false;
            string credentials;
            try { credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))); }
            catch (FormatException) { return false; }
            return credentials == user + ":" + ConfigurationManager.AppSettings["Kooboo.AdminPassword"];
        }

        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (!IsAdmin(filterContext.HttpContext))
            {
                filterContext.HttpContext.Response.AddHeader("WWW-Authenticate", "Basic realm=\"Kooboo CMS\"");
                filterContext.Result = new HttpUnauthorizedResult();
            }
            else if (Name != null && !EngineContext.Current.Resolve<RoleManager>().HasPermission(AreaName, Group, Name))
                filterContext.Result = new HttpStatusCodeResult(403, "Permission " + Group + "/" + Name + " is not registered.");
            else
                UseAdminCulture();
        }

        /// <summary>
        /// The admin's requests run in the host admin's culture, the invariant one (the site's pages
        /// run in the site's culture): the admin pages write and read numbers such as 24.5.
        /// </summary>
        public static void UseAdminCulture()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        }
    }
}
