using Elvavex.Cms.Config.Modules;
using EvvoLio.Services;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Sites.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace Elvavex.CMS.Eshop.Services
{
    /// <summary>
    /// Defines a delivery service manager.
    /// </summary>
    public class DeliveryServiceManager : ServiceManagerBase<IDeliveryService>
    {
        /// <summary>
        /// Gets all services.
        /// </summary>
        public List<IDeliveryService> GetAllServices()
        {
            return services.Values.ToList();
        }
    }
}
