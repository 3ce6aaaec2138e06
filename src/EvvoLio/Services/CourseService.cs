using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using Elvavex.Helpers;
using Kooboo.CMS.Common.Runtime.Dependency;

namespace EvvoLio.Services
{
    /// <summary>
    /// Exchange rates ("kurzy") from the Czech National Bank's daily rate list.
    /// </summary>
    [Dependency(typeof(CourseService), ComponentLifeStyle.Singleton, Order = 1)]
    public class CourseService
    {
        public const string DefaultRatesUrl = "https://www.cnb.cz/cs/financni-trhy/devizovy-trh/kurzy-devizoveho-trhu/kurzy-devizoveho-trhu/denni_kurz.txt";

        public CourseService()
        {
            RatesUrl = ConfigurationManager.AppSettings["EvvoLio.CnbRatesUrl"] ?? DefaultRatesUrl;
        }

        /// <summary>The address of the daily rate list (appSetting "EvvoLio.CnbRatesUrl").</summary>
        public string RatesUrl { get; set; }

        /// <summary>
        /// CZK for one unit of each currency in the list "date #n / země|měna|množství|kód|kurz / ..."
        /// (rates with a decimal comma, given for množství units).
        /// </summary>
        Dictionary<string, decimal> parseRates(string list)
        {
            var rates = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase) { { "CZK", 1M } };
            var czech = CultureInfo.GetCultureInfo("cs-CZ");
            foreach (var line in list.Split('\n').Skip(2))
            {
                var parts = line.Trim().Split('|');
                if (parts.Length < 5) continue;
                rates[parts[3].Trim()] = decimal.Parse(parts[4].Trim(), czech) / decimal.Parse(parts[2].Trim(), czech);
            }
            return rates;
        }

        /// <summary>How many toCurrency make one fromCurrency.</summary>
        public virtual decimal GetCourseFromCNB(string fromCurrency, string toCurrency)
        {
            var rates = parseRates(RatesUrl.RecieveUrl());
            decimal from, to;
            if (!rates.TryGetValue(fromCurrency ?? "", out from)) throw new KeyNotFoundException("Měna '" + fromCurrency + "' není v kurzovním lístku ČNB.");
            if (!rates.TryGetValue(toCurrency ?? "", out to)) throw new KeyNotFoundException("Měna '" + toCurrency + "' není v kurzovním lístku ČNB.");
            return from / to;
        }

        /// <summary>
        /// Sets the rate of each of the site's currencies with AutomaticUpdate to the day's rate
        /// against baseCurrency, and saves the shop config.
        /// </summary>
        public virtual void UpdateCourses(string siteName, string baseCurrency = "CZK")
        {
            var config = ServiceFactory.ShopService.GetConfig(new Kooboo.CMS.Sites.Models.Site(siteName).AsActual());
            foreach (var currency in config.Currencies.Where(it => it.AutomaticUpdate && it.Currency != baseCurrency))
                currency.Rate = GetCourseFromCNB(currency.Currency, baseCurrency);
            config.Save();
        }
    }
}
