// Stand-in for the Elvavex platform (Elvavex.Helpers): request values for controllers.
using System.Web;
using System.Web.Routing;

namespace Elvavex.Helpers
{
    public static class ControllerHelper
    {
        public static T GetParam<T>(HttpRequestBase request, string name, T defaultValue)
        {
            return request[name].ChangeTypeWithoutError(defaultValue);
        }

        /// <summary>A value from the route, the query string or the form.</summary>
        public static T GetRequestAllValue<T>(RequestContext requestContext, string name)
        {
            object value;
            if (!requestContext.RouteData.Values.TryGetValue(name, out value) || value == null)
                value = requestContext.HttpContext.Request[name];
            return value.ChangeTypeWithoutError<T>();
        }
    }
}
