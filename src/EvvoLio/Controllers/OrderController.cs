/*
 * Runs a multi-page checkout. Each action loads the order model for a module key through
 * getOrderModel and changes it: page, delivery, payment or bound form fields. It then either
 * renders the view named Order.Page{CurrentPage} or returns the model as JSON. Prices are
 * recalculated after each change that can affect totals, and AjaxSave ends the flow by saving the
 * order. The preview and info actions do not use the checkout state; they read stored orders from
 * the module's configured repository.
 */
using EvvoLio.Cms.Config;
using EvvoLio.Models;
using EvvoLio.Models.Contents;
using EvvoLio.Services;
using Elvavex.Helpers;
using Elvavex.Models;
using Kooboo.CMS.Common;
using Kooboo.CMS.Common.Persistence.Non_Relational;
using Kooboo.CMS.Content.Query;
using Kooboo.Globalization;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace EvvoLio.Controllers
{
    public class OrderController : Controller
    {
        /// <summary>
        /// Resolves the order model for the current site and module key. It falls back to the page
        /// context's site when Site.Current is null, and to ShopService.DefaultModuleKey when the
        /// key is null or empty. createNewIfNotExist is passed through to the order service
        /// unchanged.
        /// </summary>
        private EvvoLio.Models.IOrderModel getOrderModel(string key, bool createNewIfNotExist = true)
        {
            var site = Kooboo.CMS.Sites.Models.Site.Current;
            if (site == null)
                site = Kooboo.CMS.Sites.View.Page_Context.Current.PageRequestContext.Site;
            if (String.IsNullOrEmpty(key))
                key = ShopService.DefaultModuleKey;
            return ServiceFactory.OrderService.GetOrderModel<EvvoLio.Models.IOrderModel>(site.FullName, key, createNewIfNotExist);
        }

        public ActionResult Index(string moduleKey = "", int? page = null)
        {            
            var model = getOrderModel(moduleKey);
            // An explicit page overrides the stored page, so the view chosen below follows it: for
            // page 3 the view name becomes Order.Page3.
            if (page.HasValue)
                model.CurrentPage = page.Value;
            var viewName = String.Format("Order.Page{0}", model.CurrentPage);
            return View(ElvavexViewHelper.GetViewPath(this.ControllerContext, site: Kooboo.CMS.Sites.Models.Site.Current, viewNames: viewName), model);
        }

        [HttpPost]
        public ActionResult Index(string moduleKey = "", string redirectUrl = "")
        {
            var model = getOrderModel(moduleKey);
            // The dynamic cast makes binding use the model's runtime type rather than the
            // interface, so properties beyond IOrderModel are bound too.
            if (!TryUpdateModel((dynamic)model))
            {
                // Only ModelState entries that carry errors are kept, so the re-rendered page can
                // show them.
                model.Errors = ModelState.Values.Where(it => it.Errors.Any());
            }
            else
            {
                ServiceFactory.OrderService.UpdateOrderPrices(model);
                // Prices are updated first. An empty basket then sends the user back to the basket
                // page with reason SessionTimeout, unless the service allows empty baskets.
                if (!(model.Basket.Items.Any() || ServiceFactory.OrderService.AllowEmptyBasket))
                {
                    //zpusobi redirect na indexpage basketu
                    return Redirect(ServiceFactory.OrderService.GetBasketUrl(this.ControllerContext, new { reason = "SessionTimeout" }));
                }
                // Only local URLs are followed; an empty or external redirectUrl falls through to
                // re-rendering the current page.
                if (Url.IsLocalUrl(redirectUrl))
                    return Redirect(redirectUrl);
            }
            var viewName = String.Format("Order.Page{0}", model.CurrentPage);
            return View(ElvavexViewHelper.GetViewPath(this.ControllerContext, site: Kooboo.CMS.Sites.Models.Site.Current, viewNames: viewName), model);
        }

        /// <summary>
        /// změní typ delivery a vrátí ordermodel
        /// </summary>
        [HttpPost]
        public ActionResult ChangeDelivery(int deliveryId, string moduleKey = "", int page = 1)
        {
            var model = getOrderModel(moduleKey);
            // The page is set before the delivery change and prices are recalculated after it, so
            // the returned JSON carries totals that include the new delivery.
            model.CurrentPage = page;
            ServiceFactory.OrderService.SetOrderDelivery(model, deliveryId);
            ServiceFactory.OrderService.UpdateOrderPrices(model);
            return Json(model);
        }

        [HttpPost]
        public ActionResult ChangePayment(int paymentId, string moduleKey = "", int page = 1)
        {
            var model = getOrderModel(moduleKey);
            model.CurrentPage = page;
            ServiceFactory.OrderService.SetOrderPayment(model, paymentId);
            ServiceFactory.OrderService.UpdateOrderPrices(model);
            return Json(model);
        }

        [HttpPost]
        public ActionResult GetBasket(string moduleKey = "")
        {
            var model = getOrderModel(moduleKey);
            ServiceFactory.OrderService.UpdateOrderPrices(model);
            return Json(model);
        }

        [HttpPost]
        public ActionResult NextPage(string moduleKey = "")
        {
            var model = getOrderModel(moduleKey);
            // Advances the page without any bound check or price update; the client receives the
            // model with the new CurrentPage.
            model.CurrentPage++;
            return Json(model);
        }

        [HttpPost]
        public ActionResult AjaxSave(string moduleKey = "")
        {
            // Passes createNewIfNotExist false, so the save works on the model built up by earlier
            // requests rather than asking for a fresh one.
            var model = getOrderModel(moduleKey, createNewIfNotExist: false);
            var result = new JsonResultData();
            try
            {
                // UpdateModel throws on a binding failure, which the catch below turns into JSON
                // error data. The second call binds the nested Order from fields prefixed with
                // Order, such as Order.Email.
                UpdateModel((dynamic)model);
                UpdateModel((dynamic)model.Order, "Order");
                if (!(model.Basket.Items.Any() || ServiceFactory.OrderService.AllowEmptyBasket))
                {
                    result.RedirectUrl = ServiceFactory.OrderService.GetBasketUrl(this.ControllerContext, new { reason = "SessionTimeout" });
                    return Json(result);
                }
                // The logged-in member, if any, is linked to the order; anonymous checkouts get a
                // null MemberUUID.
                var membershipUser = Kooboo.CMS.Sites.Membership.MembershipExtensionMethods.Membership(this.ControllerContext.HttpContext).GetMembershipUser();
                model.MemberUUID = (membershipUser == null) ? null : membershipUser.UUID;
                ServiceFactory.OrderService.SaveNewOrder(model);
                // The redirect target is read from the model after SaveNewOrder, so the client
                // navigates wherever the service set it.
                result.RedirectUrl = model.RedirectUrl;
            }
            catch (Exception ex)
            {
                // Failures in binding, the basket check or saving end here; the client receives
                // the model state and the exception instead of a redirect.
                result.AddModelState(this.ModelState);
                result.AddException(ex);
                foreach (var item in this.ViewData.ModelState.Values)
                {
                    foreach (var innerItem in item.Errors)
                    {
                        var s = innerItem.ToString();
                    }
                }
            }
            return Json(result);
        }

        [HttpPost]
        public ActionResult CheckEmail(string email, string moduleKey = "", bool saveEmail = false)
        {
            var model = getOrderModel(moduleKey, createNewIfNotExist: false);
            var result = new JsonResultData();
            try
            {
                var site = Kooboo.CMS.Sites.Models.Site.Current;
                var membership = site.GetMembership();

                // Validation failures are thrown as exceptions with localized messages, so the
                // shared catch returns them in the JSON result.
                if (String.IsNullOrEmpty(email))
                    throw new Exception("E-mail musí být zadán.".Localize());

                if (!ValidationHelper.IsValidEmail(email))
                {
                    throw new Exception("E-mail není platný.".Localize());
                }
                Kooboo.CMS.Membership.Models.MembershipUser membershipUser = null;
                if (membership != null)
                    membershipUser = Elvavex.Services.ServiceFactory.MembershipUserManager.QueryUserByEmail(membership, email.ToLower());

                if (saveEmail)
                    model.Order.Email = email.Trim();

                result.Model = new { MemberExist = (membershipUser != null) };
            }
            catch (Exception ex)
            {
                result.AddModelState(this.ModelState);
                result.AddException(ex);
                foreach (var item in this.ViewData.ModelState.Values)
                {
                    foreach (var innerItem in item.Errors)
                    {
                        var s = innerItem.ToString();
                    }
                }
            }
            return Json(result);
        }

        public ActionResult PreviewTemplate(string siteName, string moduleKey, string mailTemplate, string orderUUID = "")
        {
            // The site comes from the siteName argument rather than the request, so templates of
            // any named site can be previewed.
            var site = new Kooboo.CMS.Sites.Models.Site(siteName).AsActual();
            var config = ServiceFactory.ShopService.GetConfig(site, moduleKey);
            var repository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(config.Repository, createIfNotExist: false);

            Order order;
            if (!String.IsNullOrEmpty(orderUUID))
                order = repository.GetObject<Order>(orderUUID);
            else
            {
                // Without an order UUID, the first order in the module's order folder is used as
                // sample data.
                var queryOrder = repository.GetQuery(ServiceFactory.OrderService.GetFolderName(config, ""));
                order = queryOrder.Take(1).CastTo<Order>().FirstOrDefault();
            }
            if (order == null)
                return HttpNotFound("Nebyla nalezena objednávka.");
            var viewName = ElvavexViewHelper.GetViewPath(this.ControllerContext, site: site, viewNames: mailTemplate);
            return View(viewName, order);
        }

        public ActionResult PreviewMail(string siteName, string moduleKey = "", string orderUUID = "", string orderStateGuid = null, int mailIndex = 0)
        {
            var site = new Kooboo.CMS.Sites.Models.Site(siteName).AsActual();
            var config = ServiceFactory.ShopService.GetConfig(site, moduleKey);
            var repository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(config.Repository, createIfNotExist: false);

            Order order;
            if (!String.IsNullOrEmpty(orderUUID))
                order = repository.GetObject<Order>(orderUUID);
            else
            {
                var queryOrder = repository.GetQuery(ServiceFactory.OrderService.GetFolderName(config, ""));
                if (!String.IsNullOrEmpty(orderStateGuid))
                    queryOrder = queryOrder.WhereEquals("OrderState", orderStateGuid);
                order = queryOrder.Take(1).CastTo<Order>().FirstOrDefault();
            }
            if (order == null)
                return HttpNotFound("Nebyla nalezena objednávka.");
            // The state is matched by UUID string against orderStateGuid, or against the order's
            // own state when no guid was given.
            var orderstate = config.OrderStates.FirstOrDefault(it => it.UUID.ToString() == (orderStateGuid ?? order.OrderState));
            if (orderstate == null)
                return Content("Cannot find orderstate '{0}'".FormatWith(orderStateGuid ?? order.OrderState));
            // mailIndex must be below the state's mail count: with two mail configs, index 2
            // returns this message.
            if (orderstate.MailConfigs.Count <= mailIndex)
                return Content("Orderstate '{0}' dont have mail with index {1}".FormatWith(order.OrderState, mailIndex));
            var mailConfig = orderstate.MailConfigs[mailIndex];
            var viewName = ElvavexViewHelper.GetViewPath(this.ControllerContext, site: site, viewNames: mailConfig.MailViewName);

            // Non-HTML mail templates are served as plain text so the browser does not interpret
            // them as markup.
            if (!mailConfig.IsHtml)
                Response.ContentType = "text/plain";
            return View(viewName, order);
        }

        public ActionResult OrderInfo(string orderUUID, string moduleKey, string viewName)
        {
            // Unlike the preview actions, this uses the current site and requires an order UUID.
            var site = Kooboo.CMS.Sites.Models.Site.Current;
            var config = ServiceFactory.ShopService.GetConfig(site, moduleKey);
            var repository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(config.Repository, createIfNotExist: false);

            var order = repository.GetObject<Order>(orderUUID);
            viewName = ElvavexViewHelper.GetViewPath(this.ControllerContext, site, viewName);
            return View(viewName, order);
        }


    }
}
