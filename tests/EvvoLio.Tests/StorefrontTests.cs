/*
 * Runs the module's catalogue, filtration and manufacturer controllers against the sample "base"
 * site through Web, which sets up each request and shares one session among them. The tests rely
 * on FiltrationController.Index storing its filter in that session, so a later
 * CatalogController.List from the same Web returns the filtered items. xUnit builds a new instance
 * per test, so each test gets its own Web and session, but repository changes such as ratings,
 * variants and shop config persist; the variant test restores them in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using EvvoLio.Cms.Config;
using EvvoLio.Controllers;
using EvvoLio.Models;
using EvvoLio.Models.Contents;
using EvvoLio.Services;
using Kooboo.CMS.Sites.Models;
using Xunit;

namespace EvvoLio.Tests
{
    public class StorefrontTests
    {
        /// <summary>
        /// One Web per test instance, and so one session per test.
        /// </summary>
        readonly Web web = new Web();

        /// <summary>
        /// Throws InvalidCastException if the action returned anything other than a view whose
        /// model is a CatalogListModel.
        /// </summary>
        static string[] titles(ActionResult result)
        {
            return ((CatalogListModel)((ViewResult)result).Model).Items.Select(it => it.Title).ToArray();
        }

        [Fact]
        public void CatalogueListsPublishedProductsAndActionListFiltersByAction()
        {
            // Assert.Equal on arrays also checks order, so the list order is part of what is
            // tested.
            Assert.Equal(new[] { "Tričko Basic", "Mikina Hoodie", "Telefon X" }, titles(web.Request(new CatalogController()).List("catalog", null)));
            Assert.Equal(new[] { "Telefon X" }, titles(web.Request(new CatalogController()).ActionList("catalog", null, "Doprava zdarma", null)));
        }

        [Fact]
        public void ListHidesVariantProductsWhenVariantsAreProducts()
        {
            // Under the Variants setting, the detail for slug "tricko-basic" carries its variants
            // S and M.
            var detail = (ViewResult)web.Request(new CatalogController()).Detail("catalog", "tricko-basic", null);
            Assert.Equal(new[] { "S", "M" }, ((Product)detail.Model).Variants.Select(it => it.Title));

            var config = ServiceFactory.ShopService.GetConfig(Site.Current);
            var telefon = Elvavex.Helpers.RepositoryHelper.GetObject<Product>(new Kooboo.CMS.Content.Models.Repository("base"), "prod-telefon");
            // Links Telefon X as a variant of Mikina Hoodie, which only affects listing once the
            // config switch below is made.
            var variant = new ProductVariant("Products~Variants") { ProductUUID = "prod-mikina", VariantProductUUID = telefon.UUID, Title = "Telefon" };
            variant.Save();
            config.VariantType = ShopVariantType.ProductAsVariant;
            config.Save();
            try
            {
                // Telefon X now counts as a variant, so it is hidden from the list, yet its detail
                // page still resolves by slug.
                Assert.DoesNotContain("Telefon X", titles(web.Request(new CatalogController()).List("catalog", null)));
                Assert.Equal(telefon.UUID, ((Product)((ViewResult)web.Request(new CatalogController()).Detail("catalog", "telefon-x", null)).Model).UUID);
            }
            finally
            {
                // Restores Variants, not the earlier value, so this test assumes the sample site
                // starts in Variants mode.
                config.VariantType = ShopVariantType.Variants;
                config.Save();
                variant.Delete();
            }
        }

        [Fact]
        public void SearchFindsProductsByTitle()
        {
            var json = (JsonResult)web.Request(new CatalogController()).AjaxSearch("mikina", "catalog", "base");
            // The anonymous objects' ToString gives the "{ Caption = ..., Value = ... }" form
            // compared below.
            var found = (IEnumerable<object>)((Kooboo.CMS.Common.JsonResultData)json.Data).Model;
            Assert.Equal("{ Caption = Mikina Hoodie, Value = /produkt/mikina-hoodie }", found.Single().ToString());
            // The searchString query parameter is read when List runs with the "Search" argument;
            // "Tri" matches only Tričko Basic.
            Assert.Equal(new[] { "Tričko Basic" }, titles(web.Request(new CatalogController(), "searchString=Tri").List("catalog", "Search")));
        }

        [Fact]
        public void RatingGrowsTheCountAndReturnsTheAverage()
        {
            web.Request(new CatalogController()).Rating("catalog", "prod-mikina", 2);
            var second = ((JsonResult)web.Request(new CatalogController()).Rating("catalog", "prod-mikina", 5)).Data;
            // Assumes prod-mikina starts unrated: ratings 2 and 5 give (2 + 5) / 2 = 3.5 with a
            // count of 2.
            Assert.Equal("{ UserRate = 3.5, UserRateCount = 2, AvgRating = 3.5 }", second.ToString());
        }

        [Theory]
        [InlineData("Barva", "Modra", "Mikina Hoodie")]
        [InlineData("Hmotnost.f", "200", "Mikina Hoodie")]
        [InlineData("Hmotnost.t", "200", "Tričko Basic")]
        public void ParameterFilterNarrowsTheCatalogue(string key, string value, string expected)
        {
            var filter = new FilterModel();
            filter.p[key] = new[] { value };
            // Index returns the filter groups for the category and stores the filter, which the
            // List on the next line reads.
            var index = (ViewResult)web.Request(new FiltrationController(), "category=obleceni").Index(filter, null);
            Assert.Equal(new[] { "Barva", "Velikost", "Hmotnost" }, ((IEnumerable<IFilterGroup>)index.ViewBag.Groups).Select(it => it.Key));
            Assert.Equal(new[] { expected }, titles(web.Request(new CatalogController()).List("catalog", null)));
        }

        [Fact]
        public void PriceAndTextFiltersNarrowTheCatalogue()
        {
            web.Request(new FiltrationController(), "category=obleceni").Index(new FilterModel { PriceFrom = 420 }, null);
            // PriceFrom 420 keeps the two clothing products.
            Assert.Equal(new[] { "Tričko Basic", "Mikina Hoodie" }, titles(web.Request(new CatalogController()).List("catalog", null)));
            web.Request(new FiltrationController(), "category=obleceni").Index(new FilterModel { t = "Tri" }, null);
            Assert.Equal(new[] { "Tričko Basic" }, titles(web.Request(new CatalogController()).List("catalog", null)));
            // Index replaces the stored filter rather than merging it, so an empty FilterModel
            // brings back all three products.
            web.Request(new FiltrationController(), "category=obleceni").Index(new FilterModel(), null);
            Assert.Equal(3, titles(web.Request(new CatalogController()).List("catalog", null)).Length);
        }

        [Fact]
        public void FilterCountCoversTheCategorySubtree()
        {
            // FilterCount takes the category as an argument and returns its count as the Model of
            // JsonResultData.
            object count(string category, FilterModel filter) => ((Kooboo.CMS.Common.JsonResultData)((JsonResult)web.Request(new FiltrationController()).FilterCount(filter, category)).Data).Model;
            // Model is compared as object, so it must be a boxed int; a boxed long 2 would not be
            // equal.
            Assert.Equal(2, count("obleceni", new FilterModel()));
            var blue = new FilterModel();
            blue.p["Barva"] = new[] { "Modra" };
            Assert.Equal(1, count("obleceni", blue));
        }

        [Fact]
        public void ManufacturersAreLimitedToACategorySubtree()
        {
            var all = (ManufacturerListModel)((ViewResult)web.Request(new ManufacturerController()).List("manufacturers", null)).Model;
            Assert.Equal(new[] { "MobilX", "Textil Praha" }, all.Items.Select(it => it.Name));
            // filterByTreeParamName names the query parameter, here tree, that holds the category
            // whose subtree limits the manufacturers.
            var clothes = (ManufacturerListModel)((ViewResult)web.Request(new ManufacturerController(), "filterByTreeParamName=tree&tree=obleceni").List("manufacturers", null)).Model;
            Assert.Equal(new[] { "Textil Praha" }, clothes.Items.Select(it => it.Name));
        }
    }
}
