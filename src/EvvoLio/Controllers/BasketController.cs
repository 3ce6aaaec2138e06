/*
 * Exposes basket operations over HTTP. Each action loads the basket for the posted key through the
 * shared basket service. The mutating actions then apply one change and store the basket, and
 * every POST returns the whole basket as JSON. Index renders the same basket through a view
 * instead.
 */
using EvvoLio.Models;
using EvvoLio.Services;
using System;
using System.Web;
using System.Web.Mvc;

namespace EvvoLio.Controllers
{
    public class BasketController : Controller
    {
        /// <summary>
        /// Single lookup path for all actions: the key is passed through unchanged, even when
        /// empty, with true as the second argument.
        /// </summary>
        Basket getBasket(string key)
        {
            return ServiceFactory.BasketService.GetBasket(key, true);
        }

        public ActionResult Index(string basketKey = "")
        {
            var basket = getBasket(basketKey);
            return View(basket);
        }

        [HttpPost]
        public ActionResult AddToBasket(string basketKey = "", string productUUID = "",double count = 1, string variantUUID = "", string variant = "")
        {
            var basket = getBasket(basketKey);
            ServiceFactory.BasketService.AddToBasket(basket, productUUID, count, variantUUID, variant);
            // StoreBasket runs after the change and before serialization, so the JSON returned is
            // the basket that was stored.
            ServiceFactory.BasketService.StoreBasket(basket);
            return Json(basket);
        }

        [HttpPost]
        public ActionResult RemoveFromBasket(Guid guid, string basketKey = "")
        {
            var basket = getBasket(basketKey);
            ServiceFactory.BasketService.RemoveItem(basket, guid);
            ServiceFactory.BasketService.StoreBasket(basket);
            return Json(basket);
        }

        [HttpPost]
        public ActionResult ChangeCount(Guid guid, double count, string basketKey = "")
        {
            var basket = getBasket(basketKey);
            // Only the count is changed here; an empty string is passed as the last argument.
            ServiceFactory.BasketService.ChangeItem(basket, guid, count, "");
            ServiceFactory.BasketService.StoreBasket(basket);
            return Json(basket);
        }
        [HttpPost]
        public ActionResult GetBasket(string basketKey = "")
        {
            // Read-only: unlike the other POST actions, nothing is stored.
            var basket = getBasket(basketKey);
            return Json(basket);
        }
    }
}
