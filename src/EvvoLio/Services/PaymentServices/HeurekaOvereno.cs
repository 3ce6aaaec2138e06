/*
 * Reports a placed order to Heureka's questionnaire service with an HTTP request. The request
 * carries SecretKey, the customer's email, the order number and one itemId[] per product. The
 * response, or the error message on failure, is returned inside an HTML comment so the page shows
 * nothing. Exceptions are logged rather than thrown.
 */
using System;
using System.Text;
using Elvavex.Helpers;
using EvvoLio.Models.Contents;
using Kooboo.HealthMonitoring;
using System.Web;
using System.Web.Mvc;
using System.Threading.Tasks;

namespace EvvoLio.Services.PaymentServices
{
	public class HeurekaOvereno : IPaymentService
	{
		public string SecretKey { get; set; }

		/// <summary>The address of Heureka's questionnaire request.</summary>
		public string QuestionnaireUrl { get; set; }

		/// <summary>
		/// SecretKey is not set here and must be assigned separately.
		/// </summary>
		public HeurekaOvereno(string serviceKey)
		{
			ServiceKey = serviceKey;
			QuestionnaireUrl = "http://www.heureka.cz/direct/dotaznik/objednavka.php";
		}

		public IHtmlString NewOrder(ControllerContext context, Order order)
		{
			StringBuilder requestStr = new StringBuilder();
			// A null email becomes empty; the email is trimmed and URL-encoded before it is sent.
			requestStr.AppendFormat("{3}?id={0}&email={1}&orderid={2}", SecretKey, HttpUtility.UrlEncode((order.Email ?? "").Trim()), order.Number, QuestionnaireUrl);
			foreach (var it in order.OrderItems)
			{
				// Items with no product UUID are skipped, and repeated products add repeated
				// itemId[] parameters.
				if (!String.IsNullOrEmpty(it.ProductUUID))
					requestStr.AppendFormat("&itemId[]={0}", it.ProductUUID);
			}
			try
			{
				var result = requestStr.ToString().RecieveUrl();
				return new HtmlString("<!-- Heureka overeno zakazniky: \n    {1} \n    Result: {0} -->".FormatWith(result, order.Number));
			}
			catch (Exception ex)
			{
				// The failure is wrapped and logged, then its message is still returned as a
				// comment, so order rendering continues.
				Log.LogException(new Exception("Error in HeurekaOvereno request.", ex));
				return new HtmlString("<!-- Heureka overeno zakazniky !CHYBA!: \n    {1} \n    Result: {0} -->".FormatWith(ex.Message, order.Number));
			}
		}

		public string ServiceKey { get; set; }
		public async Task<ActionResult> CallAction(ControllerContext context, string actionName)
		{
			throw new NotSupportedException();
		}
	}
}
