/*
 * Tests the exchange-rate service through CourseController. Each test points the service's
 * RatesUrl at a local file in the rate list's text layout instead of a remote list. It then checks
 * cross rates, the rates stored in the shop config, and how basket prices follow the chosen
 * currency or fall back from one the shop lacks. The test that changes the config restores the EUR
 * rate in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using EvvoLio.Controllers;
using EvvoLio.Models;
using EvvoLio.Services;
using Kooboo.CMS.Sites.Models;
using Xunit;

namespace EvvoLio.Tests
{
    public class CourseTests
    {
        readonly Web web = new Web();

        void rates(string eur)
        {
            // A new file name per call keeps each written list apart.
            var file = Path.Combine(Host.DataDirectory, "rates-" + Guid.NewGuid().ToString("N") + ".txt");
            // The file holds a heading, the column names, then country|currency|amount|code|rate
            // rows with comma decimals. JPY is quoted per 100 units, the others per 1.
            File.WriteAllText(file, "18.12.2026 #245\nzemě|měna|množství|kód|kurz\nEMU|euro|1|EUR|" + eur + "\nJaponsko|jen|100|JPY|15,000\nUSA|dolar|1|USD|20,000\n");
            ServiceFactory.CourseService.RatesUrl = new Uri(file).AbsoluteUri;
        }

        decimal course(string from, string to)
        {
            // GetCourse answers with plain text, parsed here as a decimal.
            return decimal.Parse(((ContentResult)web.Request(new CourseController(ServiceFactory.CourseService)).GetCourse(from, to)).Content);
        }

        [Fact]
        public void CrossRateComesFromTheListAndAnUnknownCodeFails()
        {
            rates("25,000");
            // EUR at 25 and USD at 20 give 25 / 20 = 1.25.
            Assert.Equal(1.25M, course("EUR", "USD"));
            // A code missing from the list lets a KeyNotFoundException out of the action.
            Assert.Throws<KeyNotFoundException>(() => course("XXX", "CZK"));
        }

        [Fact]
        public void UpdatedRateIsWhatEuroPricesFollow()
        {
            var config = ServiceFactory.ShopService.GetConfig(new Site("base").AsActual());
            // The current EUR rate is kept so the finally block can put it back.
            var saved = config.Currencies.Single(it => it.Currency == "EUR").Rate;
            try
            {
                rates("20,000");
                web.Request(new BasketController()).AddToBasket("", "prod-mikina");
                web.Request(new ShopController()).SetCurrency("base", "EUR");
                // SetCurrency records the choice in the response's FrontCurrency_base cookie.
                Assert.Equal("EUR", System.Web.HttpContext.Current.Response.Cookies.Get("FrontCurrency_base").Value);
                // After UpdateCourses, the reloaded config holds the list's EUR rate of 20, while
                // CZK stays at 1.
                Assert.Equal("Updated.", ((ContentResult)web.Request(new CourseController(ServiceFactory.CourseService)).UpdateCourses("base")).Content);
                var basket = (Basket)((JsonResult)web.Request(new BasketController()).GetBasket()).Data;
                config = ServiceFactory.ShopService.GetConfig(new Site("base").AsActual());
                Assert.Equal(20M, config.Currencies.Single(it => it.Currency == "EUR").Rate);
                Assert.Equal(1M, config.Currencies.Single(it => it.Currency == "CZK").Rate);
                // The basket price follows the new rate: 1290 / 20 = 64.5 in EUR.
                Assert.Equal(ServiceFactory.ShopService.FormatFrontPrice("base", "EUR", 1290 / 20M, true, false), basket.FormatedPriceWithVat);
            }
            finally
            {
                config.Currencies.Single(it => it.Currency == "EUR").Rate = saved;
                config.Save();
            }
        }

        [Fact]
        public void CurrencyCookieOfACurrencyTheShopNoLongerHasGivesTheDefault()
        {
            web.Request(new BasketController()).AddToBasket("", "prod-mikina");
            var controller = web.Request(new BasketController());
            // The cookie is added after the controller is built but before GetBasket reads it. USD
            // is in the rate list, but, as the test's name says, not among the shop's currencies.
            System.Web.HttpContext.Current.Request.Cookies.Add(new System.Web.HttpCookie("FrontCurrency_base", "USD"));
            var basket = (Basket)((JsonResult)controller.GetBasket()).Data;
            // The price comes out as 1290 formatted in CZK.
            Assert.Equal(ServiceFactory.ShopService.FormatFrontPrice("base", "CZK", 1290, true, true), basket.FormatedPriceWithVat);
        }
    }
}
