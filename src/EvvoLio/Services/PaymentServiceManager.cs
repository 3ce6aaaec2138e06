using Elvavex.CMS.Eshop.Services;
using Kooboo.CMS.Common.Persistence.Non_Relational;
using Kooboo.CMS.Sites.Models;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace EvvoLio.Services
{
    /// <summary>
    /// Default implements <see cref="IPaymentService"/> services manager
    /// </summary>
    public class PaymentServiceManager : ServiceManagerBase<IPaymentService>
    {
        public PaymentServiceManager()
        {
        }

        /// <summary>
        /// Gets the action URL.
        /// </summary>
        /// <param name="serviceKey">The service key.</param>
        /// <param name="actionKey">The action key.</param>
        /// <returns></returns>
        public string GetActionUrl(string serviceKey, string actionKey)
        {
            return Kooboo.Web.Url.UrlUtility.ToHttpAbsolute(string.Format("/payment/{0}/{1}", serviceKey, actionKey));
        }
        /// <summary>
        /// Call action by url
        /// <para>/payment/{service}/{action}</para>
        /// </summary>
        /// <param name="key"></param>
        /// <param name="actionKey"></param>
        /// <returns></returns>
        public async Task<System.Web.Mvc.ActionResult> CallAction(ControllerContext controllerContext, string key, string actionKey)
        {
            var service = GetService(key, false);
            if (service == null) return new HttpNotFoundResult();
            return await service.CallAction(controllerContext, actionKey);
        }
    }
}
