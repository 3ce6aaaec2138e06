/*
 * Loads an order by UUID from the named repository and hands it to the payment service selected by
 * key. The HTML that service returns is written as the response.
 */
using Elvavex.Helpers;
using EvvoLio.Models.Contents;
using EvvoLio.Services;
using Kooboo.CMS.Content.Models;
using System.Web;
using System.Web.Mvc;

namespace EvvoLio.Controllers
{
    public class PaymentController : Controller
    {
        public ActionResult PayOrder(string paymentServiceKey, string orderUUID, string repositoryName)
        {
            var repository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(repositoryName, createIfNotExist: false);
            var order = repository.GetObject<Order>(orderUUID);
            var paymentService = ServiceFactory.PaymentServiceManager.GetService(paymentServiceKey, true);
            IHtmlString result = paymentService.NewOrder(this.ControllerContext, order);
            // The service's HTML is returned as raw content.
            return Content(result.ToString());
        }
    }
}
