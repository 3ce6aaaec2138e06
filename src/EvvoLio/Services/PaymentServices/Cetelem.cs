/*
 * Sends a customer to Cetelem's online loan application for orders whose payment id equals
 * PaymentId. NewOrder renders a hidden POST form plus a script that submits it after a delay.
 * NewOrderAsync returns the same fields as a GET address. ElvavexMode switches both the endpoint
 * and the partner code to test values, and CallAction is not supported.
 */
using System;
using Kooboo.CMS.Common.Persistence.Non_Relational;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Query.Expressions;
using EvvoLio.Models.Contents;
using System.Text;
using System.Web;
using Elvavex.Helpers;
using System.Threading.Tasks;
using System.Web.Mvc;
using Kooboo.Globalization;

namespace EvvoLio.Services.PaymentServices
{

    public class Cetelem : IPaymentService, IAsyncPaymentService
	{
		private const string releaseUrl = "https://www.cetelem.cz/cetelem2_webshop.php/zadost-o-pujcku/on-line-zadost-o-pujcku";
		private const string develUrl = "https://www.cetelem.cz:8654/cetelem2_webshop.php/zadost-o-pujcku/on-line-zadost-o-pujcku";
		
		private string getUrl()
		{
			return ElvavexMode ? develUrl : releaseUrl;
		}

		private string getPartnerId()
		{
			return ElvavexMode ? "TEST_PARTNER_ID" : PartnerId;
		}

		public string PartnerId { get; set; }
		public bool ElvavexMode { get; set; }
		public int PaymentId { get; set; }
		public string ServiceKey { get; set; }
		public string InfoText { get; set; }
		public int RedirectTimeout { get; set; }


		public Cetelem(string serviceKey)
		{
			ServiceKey = serviceKey;
			// A new instance starts in test mode, so live use needs ElvavexMode set to false and
			// PartnerId set.
			ElvavexMode = true;
			InfoText = "Probíhá přesměrování na platební bránu Cetelem. Prosím vyčkejte ...";
			RedirectTimeout = 3000;
		}

		public IHtmlString NewOrder(ControllerContext context, Order objednavka)
		{
			// Orders with another payment method, or no order at all, get empty markup.
			if( objednavka == null || objednavka.PaymentId != PaymentId) return new HtmlString("");
			
			StringBuilder form = new StringBuilder();
			form.AppendLine(@"<div id=""cetelemForm"" >");
				
			form.AppendFormat(@"<form style=""display:none"" method=""post"" action=""{0}"">", getUrl());
			
			form.AppendLine();
            form.AppendFormat(@"<input type=""hidden"" name=""kodProdejce"" value=""{0}"" />", getPartnerId());
			form.AppendLine();
            // F0 prints the total with no decimals, for example 1234.56 becomes 1235.
            form.AppendFormat(@"<input type=""hidden"" name=""cenaZbozi"" value=""{0:F0}"" />", objednavka.PriceTotal);
			form.AppendLine();
			form.AppendLine(@"<input type=""hidden"" name=""calc"" value=""1"" />");
			form.AppendFormat(@"<input type=""hidden"" name=""obj"" value=""{0}"" />", objednavka.Number );
			form.AppendLine();
			form.AppendLine(@"<input type=""submit"" />");
			
			form.AppendLine("</form>");
			
			form.AppendLine("</div>");
			
			form.AppendFormat(@"<div class=""presmerovani-cetelem"">{0}</div>", InfoText.Localize());
			// The doubled braces are literal braces for AppendFormat. Once the page's 'cetelem'
			// load hook runs, the form is submitted after RedirectTimeout milliseconds, 3000 by
			// default.
			form.AppendFormat(@"
<script type=""text/javascript"">
	app.load('cetelem',function() {{
		setTimeout(function() {{
			$('#cetelemForm > form').submit();
		}}, {0});
	}});
</script>", RedirectTimeout);
			form.AppendLine();
            return new HtmlString(form.ToString());
		}

		/// <summary>The loan application's address with the order's values, when the order's payment is Cetelem's.</summary>
		public Task<string> NewOrderAsync(Order objednavka)
		{
			if (objednavka == null || objednavka.PaymentId != PaymentId) return Task.FromResult("");
			// Sends the same fields as the form; the partner code and the order number are
			// URL-encoded.
			return Task.FromResult(string.Format("{0}?kodProdejce={1}&cenaZbozi={2:F0}&calc=1&obj={3}", getUrl(), HttpUtility.UrlEncode(getPartnerId()), objednavka.PriceTotal, HttpUtility.UrlEncode(objednavka.Number)));
		}

		public async Task<ActionResult> CallAction(ControllerContext context, string actionName)
		{
			throw new NotSupportedException();
		}
	}
}
