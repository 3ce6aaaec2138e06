/*
 * Drives the shop's order administration against the shared test site and checks what it leaves
 * behind: stored orders, product stock, mail files and rendered results. Each test places its
 * orders through the checkout controllers, acts on them through the admin controllers, and then
 * reads the orders back by UUID from the "base" repository. All admin controllers share one order
 * service whose mail body is only the view name and the order number. The tests find mails by that
 * text in Host.MailDirectory. The tests share one data folder, so each one uses its own e-mail
 * address to find its orders among everyone else's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Elvavex.Helpers;
using EvvoLio.Controllers;
using EvvoLio.Models;
using EvvoLio.Models.Contents;
using EvvoLio.Services;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Web.Areas.Contents.Models;
using Xunit;
using JsonResultData = Kooboo.CMS.Common.JsonResultData;

namespace EvvoLio.Tests
{
    public class OrderAdminTests
    {
        /// <summary>The order service with the mail text standing for its view.</summary>
        class PickupOrderService : OrderService
        {
            /// <summary>
            /// Stands in for view rendering, so a mail's text is, for example, "Mail.OrderCanceled
            /// " followed by the order number, which is the text that mails() searches for.
            /// </summary>
            protected override string renderView(string viewName, object model)
            {
                return viewName + " " + ((Order)model).Number;
            }
        }

        readonly Web web = new Web();
        readonly Repository repo = new Repository("base");
        /// <summary>
        /// The same instance goes into every OrderAdminController that admin() builds, so every
        /// admin action in a test renders mail through this override.
        /// </summary>
        readonly PickupOrderService service = new PickupOrderService();

        /// <summary>
        /// Each call gives a new controller in a new request, with the query and the uploads handed
        /// to Web.Request alongside it.
        /// </summary>
        OrderAdminController admin(string query = "", HttpFileCollectionBase files = null)
        {
            return web.Request(new OrderAdminController(service), query, files);
        }

        /// <summary>
        /// Throws InvalidCastException if the action returned anything other than a JSON result
        /// carrying JsonResultData, and that fails the calling test.
        /// </summary>
        static JsonResultData json(ActionResult result)
        {
            return (JsonResultData)((JsonResult)result).Data;
        }

        /// <summary>An order placed through the checkout: count pieces of the product, delivered by post, paid on delivery.</summary>
        Order place(string email, string surname = "Malá", string product = "prod-mikina", double count = 1)
        {
            // The steps follow the checkout in order: fill the basket, open the order page, pick
            // delivery 3 and payment 1, then post the customer's details.
            web.Request(new BasketController()).AddToBasket("", product, count, "");
            web.Request(new OrderController()).Index("", (int?)null);
            // Delivery 3 and payment 1 are the IDs that the grid test later renders as "Na poštu"
            // and "Dobírka".
            web.Request(new OrderController()).ChangeDelivery(3);
            web.Request(new OrderController()).ChangePayment(1);
            web.Request(new OrderController(), "Order.Email=" + email + "&Order.Address.Name=Eva&Order.Address.Surname=" + surname).AjaxSave("");
            // Single requires the e-mail to match exactly one order, which is why every test uses
            // an address of its own.
            return repo.GetQueryForSchema("Order").WhereEquals("Email", email).CastTo<Order>().Single();
        }

        Order reload(Order order)
        {
            // Re-reads the stored order, so assertions see what the controllers saved rather than
            // the object the test holds.
            return repo.GetObject<Order>(order.UUID);
        }

        /// <summary>The mails in the site's mail folder (its mail settings' pickup folder) that hold the text.</summary>
        static string[] mails(string text)
        {
            // Reads every file in the pickup folder and keeps those whose text contains the search
            // text. Mails from earlier tests stay in the folder, so the search text has to be
            // specific to one order.
            return Directory.GetFiles(Host.MailDirectory).Select(File.ReadAllText).Where(it => it.Contains(text)).ToArray();
        }

        decimal stock(string productUUID)
        {
            // Treats a product with no Amount as having 0 in stock.
            return repo.GetObject<Product>(productUUID).Amount ?? 0;
        }

        [Fact]
        public void OrdersAreListedFilteredAndSearchedWithTitles()
        {
            var first = place("grid1@example.cz", "Modrá");
            var second = place("grid2@example.cz", "Zelená");
            // Completes only the first order, without sending a mail, so the state filter below
            // can tell the two orders apart.
            json(admin().ChangeOrderState("base", "eshop", "Completed", first.UUID, false));

            // Keeps only the addresses starting with "grid", because orders from other tests share
            // the repository. The addresses are sorted so the grid's own ordering does not matter.
            Func<ActionResult, string[]> emails = result => ((TextContentGrid)((ViewResult)result).Model).ContentQuery.CastTo<Order>().Select(it => it.Email).Where(it => it != null && it.StartsWith("grid")).OrderBy(it => it).ToArray();
            Assert.Equal(new[] { "grid1@example.cz", "grid2@example.cz" }, emails(web.Request(new ShopAdminController()).Orders("eshop", null, new OrderFilterModel())));
            Assert.Equal(new[] { "grid1@example.cz" }, emails(web.Request(new ShopAdminController()).Orders("eshop", null, new OrderFilterModel { OrderState = "Completed" })));
            // The search text "Zelen" matches only the second order's surname, "Zelená".
            Assert.Equal(new[] { "grid2@example.cz" }, emails(web.Request(new ShopAdminController()).Orders("eshop", "Zelen", new OrderFilterModel())));

            var renderer = new OrderGridRenderer();
            // Renders one cell the way the admin grid does and decodes the HTML, so the Czech
            // titles can be compared as plain text.
            Func<string, object, string, string> cell = (content, value, field) => HttpUtility.HtmlDecode(renderer.RenderValue(reload(first).Content, value, field).ToHtmlString());
            Assert.Equal(new[] { "Na poštu", "Dobírka", "Dokončená" }, new[] { cell(null, 3, "DeliveryId"), cell(null, 1, "PaymentId"), cell(null, "Completed", "OrderState") });
            // The widget's first order must be the newest order in the repository by
            // UtcCreationDate.
            Assert.Equal(repo.GetQueryForSchema("Order").OrderByDescending("UtcCreationDate").First().UUID, ((OrderListModel)((ViewResult)admin().OrdersWidget("eshop", null, new OrderFilterModel())).Model).ContentQuery.First().UUID);
        }

        [Fact]
        public void StateChangeReturnsStockOnceAndSendsMailsOnlyWhenAsked()
        {
            var before = stock("prod-mikina");
            var order = place("state@example.cz", count: 2);
            // Placing the order takes its count of 2 pieces out of stock.
            Assert.Equal(before - 2, stock("prod-mikina"));

            json(admin().ChangeOrderState("base", "eshop", "Canceled", order.UUID, false));
            Assert.Equal(before, stock("prod-mikina"));
            // With the mail flag false, the cancel returns the stock and sends no mail.
            Assert.Empty(mails("Mail.OrderCanceled " + order.Number));

            // Cancelling again, this time with the mail flag set, returns no more stock but sends
            // exactly one mail to the customer.
            json(admin().ChangeOrderState("base", "eshop", "Canceled", order.UUID, true));
            Assert.Equal(before, stock("prod-mikina"));
            Assert.Contains("To: state@example.cz", mails("Mail.OrderCanceled " + order.Number).Single());

            var other = place("state2@example.cz");
            // One call changes both orders. Success is reported for the batch as a whole, and the
            // states are then checked on each order.
            Assert.True(json(admin().ChangeMultiOrderState("base", "eshop", "Completed", new[] { order.UUID, other.UUID })).Success);
            Assert.Equal(new[] { "Completed", "Completed" }, new[] { reload(order).OrderState, reload(other).OrderState });
        }

        [Fact]
        public void OrderToolbarHasAButtonForEachStateOfTheConfig()
        {
            Func<string[]> states = () =>
            {
                var controller = web.Request(new ShopAdminController());
                controller.RouteData.Values["action"] = "Orders";
                // Collects the captions of those toolbar buttons on the Orders page that call
                // ChangeMultiOrderState, in the order they are listed.
                return Kooboo.CMS.Sites.Extension.UI.TopToolbar.ToolbarButtons.GetToolbarButtons(controller.ControllerContext.RequestContext).SelectMany(it => it.Buttons).Where(it => it.CommandTarget.Action == "ChangeMultiOrderState").Select(it => it.CommandText).ToArray();
            };
            // One button per state, in the order the shop config lists them.
            Assert.Equal(new[] { "Nová objednávka", "Dokončená", "Zrušená" }, states());
            var config = ServiceFactory.ShopService.GetConfig(new Kooboo.CMS.Sites.Models.Site("base").AsActual());
            // Adding a state to the saved config adds a button. The finally block removes the
            // state again, because other tests expect the three default states.
            config.OrderStates.Add(new EvvoLio.Cms.Config.OrderState { UUID = "Shipped", Title = "Expedovaná" });
            config.Save();
            try
            {
                Assert.Equal(new[] { "Nová objednávka", "Dokončená", "Zrušená", "Expedovaná" }, states());
            }
            finally
            {
                config.OrderStates.RemoveAll(it => it.UUID == "Shipped");
                config.Save();
            }
        }

        [Fact]
        public void EditSavesFieldsAndEveryUploadedFile()
        {
            var order = place("edit@example.cz");
            // Posts two fields and two uploaded files, named "faktura.txt" with content "F" and
            // "dodaci-list.txt" with content "D".
            var result = json(admin("Notes=Zavolat&TrackingCodes=DR1", new Uploads("faktura.txt", "F", "dodaci-list.txt", "D")).Edit("eshop", order.UUID, ""));
            Assert.True(result.Success);
            order = reload(order);
            Assert.Equal("Zavolat", order.Notes);
            // Documents holds the stored paths of the uploads joined with '|', in upload order.
            var documents = order.Documents.Split('|');
            Assert.Equal(new[] { "faktura.txt", "dodaci-list.txt" }, documents.Select(Path.GetFileName));
            // Each stored path starts with "/Cms_Data/". Stripping that prefix and joining the
            // rest to the data folder gives the file, whose content must be the "D" that was
            // uploaded second.
            Assert.Equal("D", File.ReadAllText(Path.Combine(Host.DataDirectory, documents[1].Substring("/Cms_Data/".Length))));
        }

        [Fact]
        public void AddedAndRemovedItemsKeepTheTotalsAndTheStock()
        {
            var order = place("items@example.cz");
            // Quick find by product title returns the product and variant UUIDs that
            // AddProductToOrder needs.
            var found = (IEnumerable<QuickFindResult>)((JsonResult)admin().QuickFind("Tričko", "base")).Data;
            Assert.Contains(found, it => it.productUUID == "prod-tricko" && it.variantUUID == "var-tricko-s");

            var stockS = repo.GetObject<ProductVariant>("var-tricko-s").Amount;
            Assert.True(json(admin().AddProductToOrder(order.UUID, "eshop", "prod-tricko", "var-tricko-s", 2, null, null, null, null, null)).Success);
            // A free-text item with no product: 2 pieces priced 50 with 21% VAT, so it adds 100 to
            // the total with VAT.
            Assert.True(json(admin().AddProductToOrder(order.UUID, "eshop", null, null, 2, "Dárkové balení", "DB", 50, 21, null)).Success);
            order = reload(order);
            // 1290 for the placed hoodie, plus 2 × 399 for the T-shirts, plus 100 for the text
            // item, gives 2188.
            Assert.Equal(1290 + 2 * 399 + 100M, order.PriceWithVat);
            // PriceTotal stays 119 above the items' total with VAT.
            Assert.Equal(order.PriceWithVat + 119, order.PriceTotal);
            Assert.Equal(stockS - 2, repo.GetObject<ProductVariant>("var-tricko-s").Amount);
            var text = order.OrderItems.Single(it => it.Title == "Dárkové balení");
            // The text item stores its price without VAT: 50 / 1.21 ≈ 41.3223, compared to four
            // decimal places.
            Assert.Equal(50 / 1.21M, text.ItemPrice.Value, 4);

            var tricko = order.OrderItems.Single(it => it.ProductVariantUUID == "var-tricko-s");
            // Removing the T-shirt line takes 798 off the total and puts its 2 pieces back into
            // stock.
            Assert.True(json(admin().RemoveItemFromOrder(order.UUID, "eshop", tricko.UUID)).Success);
            order = reload(order);
            Assert.Equal(1290 + 100M, order.PriceWithVat);
            Assert.Equal(stockS, repo.GetObject<ProductVariant>("var-tricko-s").Amount);
        }

        [Fact]
        public void OrderPageUpdatesItemsReturnsStockAndKeepsMessageTemplates()
        {
            var before = stock("prod-mikina");
            var order = place("page@example.cz");
            var item = order.OrderItems.Single();

            // Sets the one line to 3 pieces at 1000 each, giving 3000. Stock loses 2 more pieces
            // beyond the 1 already taken when the order was placed.
            json(admin().UpdateItemInOrder(order.UUID, "eshop", item.UUID, 3, 1000));
            order = reload(order);
            Assert.Equal(3000M, order.PriceWithVat);
            Assert.Equal(3000M, order.OrderItems.Single().PriceTotal);
            Assert.Equal(before - 3, stock("prod-mikina"));
            // Lowering the count to 2 puts one piece back into stock.
            json(admin().UpdateItemInOrder(order.UUID, "eshop", item.UUID, 2, 1000));
            Assert.Equal(before - 2, stock("prod-mikina"));

            json(admin().ReturnItemFromOrderToStore(order.UUID, "eshop", item.UUID));
            // The second return of the same line adds nothing, so the line's 2 pieces go back into
            // stock exactly once.
            json(admin().ReturnItemFromOrderToStore(order.UUID, "eshop", item.UUID));
            Assert.Equal(before, stock("prod-mikina"));

            json(admin().EditOrderField(order.UUID, "eshop", "TrackingCodes", "DR42"));
            Assert.Equal("DR42", reload(order).TrackingCodes);

            json(admin().SaveMessageTemplate("eshop", "Odesláno", "Zásilka odešla."));
            // Saving under a title that already exists replaces the template's content instead of
            // adding a second template.
            json(admin().SaveMessageTemplate("eshop", "Odesláno", "Zásilka je na cestě."));
            var templates = (IEnumerable<object>)json(admin().GetMessageTemplates("eshop")).Model;
            // The templates are anonymous objects, so the comparison uses their generated ToString
            // text.
            Assert.Equal("{ Title = Odesláno, Content = Zásilka je na cestě. }", templates.Single().ToString());
        }

        [Fact]
        public void BackOfficeOrderIsSavedFromTheCheckoutModel()
        {
            // Starts a fresh back-office order, answered with a redirect to the order page.
            Assert.IsType<RedirectToRouteResult>(admin().CreateNewOrder("base", true));
            var page = (ViewResult)admin().CreateNewOrder("base");
            Assert.Contains("Osobní odběr", ((IEnumerable<SelectListItem>)page.ViewData["Deliveries"]).Select(it => it.Text));
            json(admin().AddToNewOrder(null, "prod-telefon", null));
            json(admin("Order.Email=office@example.cz").AjaxSaveOrder());

            // Delivery and payment come from the posted query. On failure, the messages are shown
            // in the assertion.
            var result = json(admin("CurrentDeliveryId=4&CurrentPaymentId=2").CreateNewOrder());
            Assert.True(result.Success, string.Join(" ", result.Messages));
            Assert.Contains("ModuleKey=eshop", result.RedirectUrl);
            var saved = repo.GetQueryForSchema("Order").WhereEquals("Email", "office@example.cz").CastTo<Order>().Single();
            Assert.Equal(new[] { "Telefon X" }, saved.OrderItems.Select(it => it.Title));
            // PriceTotal of the saved order equals 8990.
            Assert.Equal(8990M, saved.PriceTotal);
        }

        [Fact]
        public void BackOfficeOrderItemIsChangedAndRemoved()
        {
            // Resets the back-office basket so that only this test's item is in it.
            admin().CreateNewOrder("base", true);
            json(admin().AddToNewOrder(null, "prod-tricko", null));
            Func<List<BasketItem>> items = () => ((IOrderModel)((ViewResult)admin().CreateNewOrder("base")).Model).Basket.Items;
            // The basket line's Guid is the key that both the change and the remove actions take.
            var guid = items().Single().Guid.ToString();

            // Changing the variant to M renames the line to "Tričko Basic (M)" and sets its count
            // to 3.
            Assert.True(json(admin().AjaxSaveOrderItem(guid, 3, "var-tricko-m")).Success);
            Assert.Equal(new[] { "Tričko Basic (M):3" }, items().Select(it => it.Title + ":" + it.Count));
            Assert.True(json(admin().AjaxRemoveOrderItem(guid)).Success);
            Assert.Empty(items());
        }

        [Fact]
        public void PrintGivesTheReportOfTheCheckedOrders()
        {
            var order = place("print@example.cz");
            var url = json(admin().PrintOrders(new[] { order.UUID })).RedirectUrl;
            // Reads the site, report name and UUIDs from the query part of the redirect URL and
            // hands them to the report controller.
            var query = HttpUtility.ParseQueryString(url.Substring(url.IndexOf('?')));
            var report = (ContentResult)web.Request(new Elvavex.Areas.ElvavexModule.ReportController()).Show(query["siteName"], query["reportName"], query["uuids"]);
            Assert.Contains("<tr><td>" + order.Number + "</td>", report.Content);
        }

        [Fact]
        public void MailPreviewsAreTextUnlessHtmlAndExplainWhatIsMissing()
        {
            var order = place("preview@example.cz");
            var controller = web.Request(new OrderController());
            // A known state gives a view of the order, served as plain text.
            Assert.Equal(order.UUID, ((Order)((ViewResult)controller.PreviewMail("base", "eshop", order.UUID, "Canceled")).Model).UUID);
            Assert.Equal("text/plain", controller.Response.ContentType);
            Assert.Equal("Cannot find orderstate 'Nope'", ((ContentResult)web.Request(new OrderController()).PreviewMail("base", "eshop", order.UUID, "Nope")).Content);
            // With no state given, the message names state 'New', and it reports that this state
            // has no mail at index 1.
            Assert.Equal("Orderstate 'New' dont have mail with index 1", ((ContentResult)web.Request(new OrderController()).PreviewMail("base", "eshop", order.UUID, null, 1)).Content);
            // A template name that does not exist gives 404.
            Assert.IsType<HttpNotFoundResult>(web.Request(new OrderController()).PreviewTemplate("base", "eshop", "Mail.NewOrder", "missing"));
        }
    }
}
