/*
 * Checks the payment services reached through PaymentController and ShopController. Each test
 * creates an order directly in the "base" repository, numbered "P" plus its payment ID, with a
 * total of 8990 and one phone item. The Heureka test points the service at an HttpListener on a
 * free local port, which answers one request and records its query. With the listener stopped, the
 * same call shows the error text instead.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web.Mvc;
using Elvavex.Models.DataSources;
using EvvoLio.Controllers;
using EvvoLio.Models.Contents;
using EvvoLio.Services;
using EvvoLio.Services.PaymentServices;
using Kooboo.CMS.Content.Models;
using Xunit;

namespace EvvoLio.Tests
{
    public class PaymentTests
    {
        readonly Web web = new Web();
        readonly Repository repo = new Repository("base");

        Order order(int paymentId, string email = "petr@example.cz")
        {
            // The number is derived from the payment ID, so order(4) is numbered "P4".
            var order = new Order("Orders~eshop", repo) { Number = "P" + paymentId, PaymentId = paymentId, PriceTotal = 8990, Email = email };
            order.Save();
            new OrderItem("Orders~eshop~Items", repo) { OrderUUID = order.UUID, ProductUUID = "prod-telefon", Title = "Telefon X", Amount = 1 }.Save();
            return order;
        }

        string pay(string service, Order order)
        {
            return ((ContentResult)web.Request(new PaymentController()).PayOrder(service, order.UUID, "base")).Content;
        }

        [Fact]
        public void CetelemFormCarriesTheOrderOnlyForItsPayment()
        {
            var form = pay("cetelem", order(4));
            Assert.Contains("name=\"cenaZbozi\" value=\"8990\"", form);
            Assert.Contains("name=\"obj\" value=\"P4\"", form);
            Assert.Contains("TEST_PARTNER_ID", form);
            // The Cetelem service produces its form only for payment 4. An order paid by method 1
            // gets empty content.
            Assert.Equal("", pay("cetelem", order(1)));
        }

        [Fact]
        public void HeurekaRequestCarriesTheOrderAndShowsTheAnswerOrTheError()
        {
            var heureka = (HeurekaOvereno)ServiceFactory.PaymentServiceManager.GetService("heureka");
            // Port 0 lets the system pick a free port. The probe is closed at once so that
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            heureka.QuestionnaireUrl = "http://127.0.0.1:" + port + "/dotaznik";
            listener.Start();
            // Serves exactly one request, answers "ok" and returns the raw query string.
            var received = Task.Run(() =>
            {
                var context = listener.GetContext();
                var query = context.Request.Url.Query;
                var answer = System.Text.Encoding.UTF8.GetBytes("ok");
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
                return query;
            });
            var comment = pay("heureka", order(2, "petr+eshop@example.cz"));
            listener.Stop();
            Assert.Equal("?id=sample-heureka-key&email=petr+eshop@example.cz&orderid=P2&itemId[]=prod-telefon", Uri.UnescapeDataString(received.Result));
            // ParseQueryString turns an unescaped '+' into a space, so getting the address back
            // intact shows that the '+' was sent percent-encoded.
            Assert.Equal("petr+eshop@example.cz", System.Web.HttpUtility.ParseQueryString(received.Result)["email"]);
            Assert.Contains("Result: ok", comment);
            // the page shows neither the shop's key nor the customer's e-mail
            Assert.DoesNotContain("sample-heureka-key", comment);
            Assert.DoesNotContain("example.cz", comment);

            // The listener is stopped by now, so this request fails and the page shows the error
            // marker instead.
            var comment2 = pay("heureka", order(2));
            Assert.Contains("!CHYBA!", comment2);
        }

        [Fact]
        public void PaymentActionReachesAKnownServiceOnly()
        {
            Assert.IsType<HttpNotFoundResult>(web.Request(new ShopController()).PaymentAction("nope", "notify"));
            // A known service that has no "notify" action fails with NotSupportedException,
            // wrapped in an AggregateException by the asynchronous call.
            var known = Assert.Throws<AggregateException>(() => web.Request(new ShopController()).PaymentAction("cetelem", "notify"));
            Assert.IsType<NotSupportedException>(known.InnerException);
        }

        [Fact]
        public void PaymentRedirectIsCetelemsApplication()
        {
            // Reads the JSON data of the redirect for a new order paid by method 4, using the
            // given service.
            Kooboo.CMS.Common.JsonResultData redirect(string service) => (Kooboo.CMS.Common.JsonResultData)((JsonResult)web.Request(new ShopController()).GetPaymentRedirectAsync(order(4).UUID, service).Result).Data;
            Assert.Contains("cenaZbozi=8990&calc=1&obj=P4", redirect("cetelem").RedirectUrl);
            Assert.Equal(new[] { "Service with key 'nope' is not defined." }, redirect("nope").Messages);
        }

        [Fact]
        public void PayStateSourceListsThePaymentStates()
        {
            var context = web.Request(new ShopController()).ControllerContext.RequestContext;
            // The values come out in the order the source lists them.
            Assert.Equal(new[] { "10", "20", "30", "50" }, new PayStateSource().GetSelectListItems(context).Select(it => it.Value));
        }
    }
}
