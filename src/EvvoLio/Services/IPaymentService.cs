/*
 * Contracts for payment providers: one renders HTML for a new order, runs named actions
 * asynchronously and is identified by ServiceKey, and an async one returns a string for a new
 * order.
 */
using EvvoLio.Cms.Config;
using EvvoLio.Models;
using EvvoLio.Models.Contents;
using Kooboo.CMS.Sites.View;
using System.Web.Mvc;
using System.Web;
using System.Threading.Tasks;
using Kooboo.CMS.Common.Persistence.Non_Relational;
using Kooboo.CMS.Content.Models;

namespace EvvoLio.Services
{
    public interface IAsyncPaymentService
    {
        Task<string> NewOrderAsync(Order order);
    }
    public interface IPaymentService
    {
        IHtmlString NewOrder(ControllerContext context, Order order);

        /// <summary>
        /// 调用指定的Action
        /// </summary>
        Task<ActionResult> CallAction(ControllerContext context, string actionName);

        string ServiceKey { get; set; }
    }
}
