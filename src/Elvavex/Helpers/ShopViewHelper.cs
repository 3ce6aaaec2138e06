/*
 * Extension methods that format a price as HTML for the storefront; the nullable and double
 * overloads convert their input and forward to the decimal overload, which calls the shop service.
 */
using EvvoLio;
using EvvoLio.Services;
using System.Web;
using System.Web.Mvc;
using Kooboo.CMS.Sites.Models;
using System.Web.Routing;
using Kooboo.CMS.Content.Models;
using EvvoLio.Cms.Config;
using EvvoLio.Models.Contents;
using Kooboo.Extensions;

namespace Elvavex.Helpers
{
    public static class ShopViewHelper
    {
        public static IHtmlString FormatFrontPrice(this decimal price, bool addCurrency = true, string currency = null, bool recalcByRate = true)
        {
            // With no currency, the shop service's default overload is used; otherwise its
            // currency overload is called with an empty first argument.
            return new HtmlString(string.IsNullOrEmpty(currency) ? ServiceFactory.ShopService.FormatFrontPrice(price, addCurrency, null, recalcByRate) : ServiceFactory.ShopService.FormatFrontPrice("", currency, price, addCurrency, recalcByRate));
        }

        public static IHtmlString FormatFrontPrice(this decimal? price, bool addCurrency = true, string currency = null, bool recalcByRate = true)
        {
            // A null price is formatted as zero, so null prints the same as 0m.
            return (price ?? default(decimal)).FormatFrontPrice(addCurrency, currency, recalcByRate);
        }

        public static IHtmlString FormatFrontPrice(this double price, bool addCurrency = true, string currency = null, bool recalcByRate = true)
        {
            // The cast throws OverflowException for NaN, infinity or values outside the decimal
            // range.
            return ((decimal)price).FormatFrontPrice(addCurrency, currency, recalcByRate);
        }
    }
}
