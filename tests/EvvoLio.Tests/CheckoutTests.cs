/*
 * Runs the shop's checkout through its controllers. The helpers send requests through the test's
 * Web and unwrap the JSON data or view model each action answers with, so a test is a sequence of
 * basket, order and save calls. The tests check basket contents and prices, VAT and price-category
 * discounts, delivery and payment charges, order numbers, stock changes and the saved order's
 * state. Data lives in the base repository and the base site's shop config; the tests that change
 * the config put their settings back in a finally block, even when an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Web.Mvc;
using System.Xml.Linq;
using EvvoLio.Cms.Config;
using EvvoLio.Controllers;
using EvvoLio.Models;
using EvvoLio.Models.Contents;
using EvvoLio.Services;
using Elvavex.Helpers;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Sites.Models;
using Xunit;

namespace EvvoLio.Tests
{
    public class CheckoutTests
    {
        /// <summary>
        /// xUnit builds the class anew for each test, so each test gets its own Web, and all
        /// requests within one test go through the same one.
        /// </summary>
        readonly Web web = new Web();
        readonly Repository repo = new Repository("base");

        /// <summary>
        /// Returns the whole basket carried by the JSON answer, not only the added line; an empty
        /// variant adds the product itself.
        /// </summary>
        Basket add(string product, double count = 1, string variant = "", string basketKey = "")
        {
            return (Basket)((JsonResult)web.Request(new BasketController()).AddToBasket(basketKey, product, count, variant)).Data;
        }

        /// <summary>
        /// Returns the model of the order page's view; the query string is handed to web.Request
        /// together with the controller.
        /// </summary>
        IOrderModel order(string query = "")
        {
            return (IOrderModel)((ViewResult)web.Request(new OrderController(), query).Index("", (int?)null)).Model;
        }

        /// <summary>
        /// Two requests, delivery first and then payment. Only the payment answer is returned, and
        /// its order already carries both charges, which is what the totals in the tests read.
        /// </summary>
        IOrderModel change(int deliveryId, int paymentId)
        {
            web.Request(new OrderController()).ChangeDelivery(deliveryId);
            return (IOrderModel)((JsonResult)web.Request(new OrderController()).ChangePayment(paymentId)).Data;
        }

        /// <summary>
        /// Posts the order form with an email, a name and a city, and returns the save's JSON data,
        /// whose RedirectUrl tells where the customer goes next. Tests that save several orders
        /// pass distinct emails so that each order can be found again.
        /// </summary>
        Kooboo.CMS.Common.JsonResultData save(string email = "eva@example.cz")
        {
            return (Kooboo.CMS.Common.JsonResultData)((JsonResult)web.Request(new OrderController(), "Order.Email=" + email + "&Order.Address.Name=Eva&Order.Address.City=Praha").AjaxSave("")).Data;
        }

        [Fact]
        public void BasketAddsChangesAndRemovesItems()
        {
            add("prod-tricko");
            add("prod-tricko", 2, "var-tricko-m");
            // The third add uses basketKey "eshop", yet the assertion expects it on the first
            // line, so prod-tricko ends at 2 pieces next to the M variant at 2.
            var basket = add("prod-tricko", 1, "", "eshop");
            Assert.Equal(new[] { "Tričko Basic:2", "Tričko Basic (M):2" }, basket.Items.Select(it => it.Title + ":" + it.Count));
            // 399 per plain piece and 429 per M variant, both with VAT: 2 * 399 + 2 * 429 = 1656.
            Assert.Equal(2 * 399 + 2 * 429, basket.PriceWithVat, 6);

            var item = basket.Items[0];
            // ChangeCount sets the count to 5; it does not add 5 to the 2 already there.
            basket = (Basket)((JsonResult)web.Request(new BasketController()).ChangeCount(item.Guid, 5)).Data;
            Assert.Equal(5, basket.Items[0].Count);
            basket = (Basket)((JsonResult)web.Request(new BasketController()).RemoveFromBasket(item.Guid)).Data;
            // After the first line is removed, a fresh GetBasket shows only the M variant.
            Assert.Equal(new[] { "Tričko Basic (M)" }, ((Basket)((JsonResult)web.Request(new BasketController()).GetBasket()).Data).Items.Select(it => it.Title));

            // an item whose product is gone from the catalogue still shows, without a title
            ServiceFactory.BasketService.GetBasket("", true).Items.Add(new BasketItem { ProductUUID = "prod-smazany", DataRepository = repo, Count = 1 });
            // Serializing the answer to JSON must still succeed with the orphaned line and keep
            // its ProductUUID.
            var json = Kooboo.Web.Script.Serialization.JsonHelper.ToJSON(((JsonResult)web.Request(new BasketController()).GetBasket()).Data);
            Assert.Contains("\"ProductUUID\":\"prod-smazany\"", json);
        }

        [Fact]
        public void ItemPriceCountsVatAndPriceCategoryDiscount()
        {
            // prod-mikina costs 1290 with VAT. The price without VAT divides by 1.21, matching the
            // 0.21 VatRate the checkout test reads back from the product.
            var item = add("prod-mikina").Items.Single();
            Assert.Equal(1290, item.ItemPriceWithVat, 6);
            Assert.Equal(1290 / 1.21, item.ItemPrice, 6);
            // A saved category with Discount 0.1, set on the item, lowers both prices by 10 %:
            // 1290 * 0.9 = 1161 with VAT.
            var category = new PriceCategory("_PriceCategories", repo) { Title = "VIP", Discount = 0.1M };
            category.Save();
            item.PriceCategory = category;
            Assert.Equal(1290 * 0.9, item.ItemPriceWithVat, 6);
            Assert.Equal(1290 / 1.21 * 0.9, item.ItemPrice, 6);
        }

        [Fact]
        public void CheckoutPagesLeadToASavedOrder()
        {
            add("prod-mikina");
            // With one item in the basket the order page opens on its first view, and NextPage
            // moves the model to page 2.
            Assert.Equal("Order.Page1", ((ViewResult)web.Request(new OrderController()).Index("", (int?)null)).ViewName);
            Assert.Equal(2, ((IOrderModel)((JsonResult)web.Request(new OrderController()).NextPage()).Data).CurrentPage);
            // Delivery 3 with payment 1 adds 119 to the 1290 order; the saved order below splits
            // it as 99 for delivery and 20 for payment.
            var model = change(3, 1);
            Assert.Equal(1290 + 119M, model.Order.PriceTotal);

            var result = save();
            // The order is found by the email the save posted, and its UUID must be in the
            // redirect to the order-done page.
            var saved = repo.GetQueryForSchema("Order").WhereEquals("Email", "eva@example.cz").CastTo<Order>().Single();
            Assert.Equal("/objednavka-dokoncena?orderUUID=" + saved.UUID, result.RedirectUrl);
            // Goods 1290 + delivery 99 + payment 20 = 1409, in CZK, for the base site, in state
            // New.
            Assert.Equal(new object[] { 1290M, 99M, 20M, 1409M, "CZK", "base", "New" }, new object[] { saved.PriceWithVat, saved.DeliveryPrice, saved.PaymentPrice, saved.PriceTotal, saved.Currency, saved.OrderSite, saved.OrderState });
            Assert.Equal("Nová objednávka", saved.GetConfig().GetOrderState(saved.OrderState).Title);
            // DataContractSerializer does not run constructors, so the round trip checks that a
            // deserialized order still reaches its config and the state's title.
            var serializer = new DataContractSerializer(typeof(Order));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, saved);
            stream.Position = 0;
            Assert.Equal("Nová objednávka", ((Order)serializer.ReadObject(stream)).GetConfig().GetOrderState(saved.OrderState).Title);
            Assert.Equal("Eva", saved.Address.Name);
            Assert.Equal(new[] { "Mikina Hoodie" }, saved.OrderItems.Select(it => it.Title));
            Assert.Equal(0.21M, repo.GetObject<Product>("prod-mikina").VatRate);
            // Saving the order leaves the default basket empty.
            Assert.Empty(ServiceFactory.BasketService.GetBasket("", true).Items);
        }

        /// <summary>
        /// Each row gives product, pieces, delivery, payment and the expected total. Delivery 3
        /// with payment 1 adds 139 to a 399 order but only 119 to a 1290 one. Delivery 1 with
        /// payment 1 adds 109 to one prod-mikina, but only 30 to two of them, at 2580.
        /// </summary>
        [Theory]
        [InlineData("prod-tricko", 1, 3, 1, 399 + 139)]
        [InlineData("prod-mikina", 1, 1, 1, 1290 + 109)]
        [InlineData("prod-mikina", 2, 1, 1, 2 * 1290 + 30)]
        public void DeliveryPriceFollowsTiersAndFreeDeliveryLimit(string product, int pieces, int delivery, int payment, decimal expectedTotal)
        {
            add(product, pieces);
            var model = change(delivery, payment);
            Assert.Equal(expectedTotal, model.Order.PriceTotal);
        }

        [Fact]
        public void DeliveryWithoutDefaultPaymentOrDescriptionIsRead()
        {
            // A Delivery element with only Id and Title reads DefaultPayment as -1 and Description
            // as an empty string, not null.
            var delivery = new ShopConfig.DeliveryDefinition(XElement.Parse("<Delivery Id=\"5\" Title=\"Kurýr\" />"));
            Assert.Equal(-1, delivery.DefaultPayment);
            Assert.Equal("", delivery.Description);
        }

        [Fact]
        public void OrderNumbersFollowPrefixLengthAndSuffix()
        {
            // The expected numbers are the prefix formatted with the date (here its two-digit
            // year), then a counter zero-padded to OrderNumberLength digits, then the suffix.
            var config = ServiceFactory.ShopService.GetConfig(new Site("base").AsActual());
            config.OrderNumberPrefix = "E{0:yy}-";
            config.OrderNumberLength = 3;
            config.OrderNumberSuffix = "/W";
            config.Save();
            try
            {
                // Two orders in a row, expected to be numbered 001 and 002.
                foreach (var i in new[] { 1, 2 })
                {
                    add("prod-mikina");
                    change(4, 2);
                    save("number" + i + "@example.cz");
                }
                // The two orders are found by the "number" in their emails and are expected in the
                // order they were saved.
                var numbers = repo.GetQueryForSchema("Order").WhereContains("Email", "number").CastTo<Order>().Select(it => it.Number);
                Assert.Equal(new[] { "E" + DateTime.Now.ToString("yy") + "-001/W", "E" + DateTime.Now.ToString("yy") + "-002/W" }, numbers);
            }
            finally
            {
                // Puts back a four-digit-year prefix, four counter digits and no suffix, whether
                // or not the assertion held.
                config.OrderNumberPrefix = "{0:yyyy}";
                config.OrderNumberLength = 4;
                config.OrderNumberSuffix = "";
                config.Save();
            }
        }

        [Theory]
        [InlineData(OrderStoreActionType.None, 5)]
        [InlineData(OrderStoreActionType.DecreaseStore, 0)]
        [InlineData(OrderStoreActionType.DecreaseStoreAllowMinus, -2)]
        public void StockFollowsTheStoreAction(OrderStoreActionType action, decimal expected)
        {
            var config = ServiceFactory.ShopService.GetConfig(new Site("base").AsActual());
            // A new product with 5 in stock is ordered 7 times: None leaves 5, DecreaseStore stops
            // at 0, and DecreaseStoreAllowMinus goes to 5 - 7 = -2.
            var product = new Product("Archive", repo) { Title = "Sklad " + action, PriceWithVat = 10, Amount = 5, Published = true };
            product.Save();
            config.OrderStoreAction = action;
            config.Save();
            try
            {
                add(product.UUID, 7);
                change(4, 2);
                save();
                Assert.Equal(expected, repo.GetObject<Product>(product.UUID).Amount);
                // a cancelled order gives back only what it took
                var order = repo.GetQueryForSchema("OrderItem").WhereEquals("ProductUUID", product.UUID).CastTo<OrderItem>().Single().Order;
                // The order is reached through its only item, since the product is new to this
                // test. Cancelling brings the stock back to 5 in every row: DecreaseStore returns
                // 5, DecreaseStoreAllowMinus returns 7 and None returns nothing.
                ServiceFactory.OrderService.ChangeOrderState(order, "Canceled", false);
                Assert.Equal(5M, repo.GetObject<Product>(product.UUID).Amount);
            }
            finally
            {
                // Restores DecreaseStore whichever row ran.
                config.OrderStoreAction = OrderStoreActionType.DecreaseStore;
                config.Save();
            }
        }

        [Fact]
        public void CheckEmailTellsWhetherAMemberHasTheEmail()
        {
            // The answer's Model is an anonymous object, so its ToString text is what gets
            // compared.
            Func<string, string> answer = email => ((Kooboo.CMS.Common.JsonResultData)((JsonResult)web.Request(new OrderController()).CheckEmail(email)).Data).Model.ToString();
            Assert.Equal("{ MemberExist = False }", answer("host@example.cz"));
            // Once a member of the base site's membership has that email, the answer turns to
            // True.
            Elvavex.Services.ServiceFactory.MembershipUserManager.CreateUser(new Site("base").AsActual().GetMembership(), "clen", "clen@example.cz", "heslo");
            Assert.Equal("{ MemberExist = True }", answer("clen@example.cz"));
        }

        [Fact]
        public void OrderInfoShowsTheSavedOrder()
        {
            add("prod-mikina");
            change(3, 1);
            save("info@example.cz");
            var saved = repo.GetQueryForSchema("Order").WhereEquals("Email", "info@example.cz").CastTo<Order>().Single();
            // Asked for the saved order's UUID with the Mail.NewOrder view, OrderInfo must render
            // that same order as its model.
            var result = (ViewResult)web.Request(new OrderController()).OrderInfo(saved.UUID, "eshop", "Mail.NewOrder");
            Assert.Equal(saved.UUID, ((Order)result.Model).UUID);
        }

        [Fact]
        public void EmptyBasketGoesBackToTheBasket()
        {
            // With nothing in the basket, both the save and the order page send the customer back
            // with reason=SessionTimeout.
            Assert.Contains("reason=SessionTimeout", save().RedirectUrl);
            Assert.Contains("reason=SessionTimeout", ((RedirectResult)web.Request(new OrderController()).Index("", "")).Url);
        }
    }
}
