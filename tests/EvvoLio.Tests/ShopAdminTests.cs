/*
 * Drives the shop's admin actions on the test site: config saving and validation, turning text
 * variants into products, cloning and removing variants, VAT price counting, product listing,
 * copying, toolbars and deletion. Helpers unwrap JSON models and grid titles, bind posted forms
 * through the controller's ValueProvider, and build separate repositories for the variant
 * transform. The transform runs as a background task that is polled until it finishes. Tests that
 * change shared config or content restore it in finally blocks or delete what they made.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using Elvavex.Helpers;
using Elvavex.Models;
using Elvavex.Models.Contents;
using Elvavex.SystemOverride;
using EvvoLio.Cms.Config;
using EvvoLio.Controllers;
using EvvoLio.Models.Contents;
using EvvoLio.Services;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Sites.Models;
using Kooboo.CMS.Web.Areas.Contents.Models;
using Xunit;
using JsonResultData = Kooboo.CMS.Common.JsonResultData;

namespace EvvoLio.Tests
{
    public class ShopAdminTests
    {
        readonly Web web = new Web();

        static object model(ActionResult result)
        {
            return ((JsonResultData)((JsonResult)result).Data).Model;
        }

        static string[] titles(ActionResult result)
        {
            // Category rows carry Name rather than Title, so either column can serve as the row's
            // title.
            return ((TextContentGrid)((ViewResult)result).Model).ContentQuery.ToList().Select(it => (string)(it.ContainsKey("Title") ? it["Title"] : it["Name"])).ToArray();
        }

        static T posted<T>(T controller, NameValueCollection form) where T : Controller
        {
            // Replacing the value provider makes SaveConfig bind its model from this form, with no
            // real POST needed.
            controller.ValueProvider = new NameValueCollectionValueProvider(form, CultureInfo.CurrentCulture);
            return controller;
        }

        /// <summary>A repository of its own with a product that has two text variants, and one that has one.</summary>
        static Repository variantsRepository(string name)
        {
            // Three text variants in all: S (with code T-S) and M (priced 120) under the T-shirt,
            // and XL under the hoodie.
            var repo = Kooboo.CMS.Content.Services.ServiceFactory.RepositoryManager.Create(name);
            new Product("Products", repo) { Title = "Tričko", PriceWithVat = 100, Published = true, Variants = new List<ProductVariant> { new ProductVariant { Title = "S", Code = "T-S" }, new ProductVariant { Title = "M", Price = 120 } } }.Save();
            new Product("Products", repo) { Title = "Mikina", PriceWithVat = 200, Published = true, Variants = new List<ProductVariant> { new ProductVariant { Title = "XL" } } }.Save();
            return repo;
        }

        static TaskProgressModel transform(Web web, Repository repo)
        {
            var controller = web.Request(new ShopController());
            // Points Repository.Current at the given repository, so the transform works on it and
            // not on "base".
            Repository.Current = repo;
            var task = (TaskProgressModel)((ViewResult)controller.TransformVariantsAsProduct()).Model;
            // Polls up to 100 times at 100 ms, so for at most about 10 seconds. Callers check
            // Finished themselves.
            for (int i = 0; i < 100 && !task.Finished; i++) Thread.Sleep(100);
            return task;
        }

        [Fact]
        public void ConfigIsSavedAndARuleViolationShowsInModelState()
        {
            var result = (JsonResultData)((JsonResult)posted(web.Request(new ShopController()), new NameValueCollection { { "OrderNumberSuffix", "/E" } }).SaveConfig()).Data;
            Assert.True(result.Success);
            Assert.Equal("/E", ((ShopConfig)((ViewResult)web.Request(new ShopController()).Config()).Model).OrderNumberSuffix);
            try
            {
                // An empty suffix together with a state that has a title but no UUID breaks a
                // rule. The error lands on the UUID field, and the stored config keeps its three
                // states and the "/E" suffix.
                var controller = posted(web.Request(new ShopController()), new NameValueCollection { { "OrderNumberSuffix", "" }, { "OrderStates[0].Title", "Bez kódu" } });
                result = (JsonResultData)((JsonResult)controller.SaveConfig()).Data;
                Assert.False(result.Success);
                Assert.False(controller.ModelState.IsValidField("OrderStates[0].UUID"));
                // a refused save leaves the settings as they were
                var config = ServiceFactory.ShopService.GetConfig(new Site("base").AsActual());
                Assert.Equal(new[] { "New", "Completed", "Canceled" }, config.OrderStates.Select(it => it.UUID));
                Assert.Equal("/E", config.OrderNumberSuffix);
            }
            finally
            {
                // Clears the suffix again so that later order numbers are unaffected.
                var config = ServiceFactory.ShopService.GetConfig(new Site("base").AsActual());
                config.OrderNumberSuffix = "";
                config.Save();
            }
        }

        [Fact]
        public void TextVariantsBecomeProducts()
        {
            var repo = variantsRepository("transform");
            var task = transform(web, repo);
            try
            {
                Assert.True(task.Finished);
                Assert.Equal(ShopVariantType.ProductAsVariant, ServiceFactory.ShopService.GetConfig(Site.Current).VariantType);
                var products = repo.GetQueryForSchema("Product").CastTo<Product>().ToList();
                // Each product takes the title of its first variant ("Tričko" becomes "Tričko S"
                // and keeps the code T-S). Each further variant becomes a new product, "Tričko M".
                Assert.Equal(new[] { "Tričko S", "Mikina XL", "Tričko M" }, products.Select(it => it.Title));
                Assert.Equal("T-S", products[0].Code);
                var variants = repo.GetQueryForSchema("ProductVariant").CastTo<ProductVariant>().ToList();
                // One ProductVariant row remains, linking "Tričko S" as the main product to
                // "Tričko M" as its variant product.
                Assert.Equal(products[2].UUID, variants.Single().VariantProductUUID);
                Assert.Equal(products[0].UUID, variants.Single().ProductUUID);
            }
            finally
            {
                var config = ServiceFactory.ShopService.GetConfig(Site.Current);
                // Switches the shared config back to text variants for the other tests.
                config.VariantType = ShopVariantType.Variants;
                config.Save();
            }
        }

        [Fact]
        public void FailedTransformRollsBackEveryProduct()
        {
            var repo = variantsRepository("transform-fails");
            // Fails the save of "Mikina XL" in this repository only, partway through the
            // transform.
            ContentEventsSubscriber.RegisterEvent("Product", ContentAction.PreUpdate, args =>
            {
                if (args.Content.Repository == "transform-fails" && (string)args.Content["Title"] == "Mikina XL") throw new InvalidOperationException("Mikina nejde uložit.");
            });
            var task = transform(web, repo);

            Assert.Contains("ERROR: Mikina nejde uložit.", task.Log);
            // After the failure, both products keep their old titles, all three variants remain,
            // and the variant type is unchanged.
            Assert.Equal(new[] { "Tričko", "Mikina" }, repo.GetQueryForSchema("Product").CastTo<Product>().Select(it => it.Title));
            Assert.Equal(3, repo.GetQueryForSchema("ProductVariant").Count());
            Assert.Equal(ShopVariantType.Variants, ServiceFactory.ShopService.GetConfig(Site.Current).VariantType);
        }

        [Fact]
        public void VariantIsClonedWithItsProductAndRemovedWithIt()
        {
            var repo = new Repository("base");
            var main = new Product("Products", repo) { Title = "Bunda", PriceWithVat = 900 };
            var variantProduct = new Product("Products", repo) { Title = "Bunda modrá", PriceWithVat = 950 };
            variantProduct.Save();
            main.Variants = new List<ProductVariant> { new ProductVariant { Title = "modrá", VariantProductUUID = variantProduct.UUID } };
            main.Save();
            var variant = main.Variants.Single();

            // Cloning copies the variant's product too: the clone's product is titled with "
            // kopie" and keeps the price of 950.
            var listed = (IEnumerable<ShopService.ProductVariantViewModel>)model(web.Request(new ShopController()).CloneVariant(variant.UUID, main.UUID, "base"));
            var clone = listed.Single(it => it.Title == "Bunda modrá kopie");
            Assert.Equal(950, repo.GetObject<Product>(clone.VariantProductUUID).PriceWithVat);

            // Removing the clone deletes its variant and its product, while the original variant
            // stays.
            web.Request(new ShopController()).RemoveVariant(clone.VariantUUID, "base");
            Assert.Null(repo.GetObject<ProductVariant>(clone.VariantUUID));
            Assert.Null(repo.GetObject<Product>(clone.VariantProductUUID));
            Assert.NotNull(repo.GetObject<ProductVariant>(variant.UUID));

            // a main product that is also listed as its own variant
            new ProductVariant(main.VariantsFolder, repo) { Title = "hlavní", ProductUUID = main.UUID, VariantProductUUID = main.UUID }.Save();
            Assert.Equal(main.UUID, ServiceFactory.ShopService.GetVariantsListViewModel(main.UUID, "base").First(it => it.IsMainProduct).ProductUUID);
        }

        [Fact]
        public void PriceIsCountedWithAndWithoutVat()
        {
            // The JSON models are anonymous types, so their properties are read through
            // reflection.
            Func<object, string, object> value = (item, name) => item.GetType().GetProperty(name).GetValue(item);
            // 121 with a 21% rate gives 121 / 1.21 = 100. The texts have two decimals, formatted
            // in the current culture.
            var withoutVat = model(web.Request(new ShopController()).CountPriceWithoutVat(21, 121));
            Assert.Equal(100.0, (double)value(withoutVat, "priceWithNoTax"), 6);
            Assert.Equal(100.ToString("F2"), value(withoutVat, "priceWithoutTaxText"));
            Assert.Equal(121.ToString("F2"), value(withoutVat, "priceWithTaxText"));
            // Here the rate is a fraction: 100 × 1.15 = 115. With the last argument set to 1, the
            // texts come with one decimal place.
            var withVat = model(web.Request(new ShopController()).CountPriceWithVat(0.15, 100, 1));
            Assert.Equal(115.0, (double)value(withVat, "priceWithTax"), 6);
            Assert.Equal(100.ToString("F1"), value(withVat, "priceWithoutTaxText"));
            Assert.Equal(115.ToString("F1"), value(withVat, "priceWithTaxText"));
        }

        [Fact]
        public void ProductListSearchesAndSorts()
        {
            // Searching "t" and sorting by Title in descending order also lists the unpublished
            // draft.
            Assert.Equal(new[] { "Tričko Basic", "Telefon X", "Koncept (nezveřejněno)" }, titles(web.Request(new ShopAdminController()).Products("catalog", "t", sortField: "Title", sortDir: "desc")));
        }

        [Fact]
        public void CopiesCarryImagesAndParameters()
        {
            var repo = new Repository("base");
            var original = repo.GetObject<Product>("prod-mikina");
            var image = new GalleryImage { Title = "Předek", Image = "/img/mikina.jpg" };
            image.FolderName = original.ImagesFolder;
            image.ParentUUID = original.UUID;
            // Files the image under the product's images folder so that copying the product
            // carries it along.
            image.Save(repo);

            // The copy is titled with " kopie", and the redirect URL leads to the copy's UUID.
            var result = (JsonResultData)((JsonResult)web.Request(new ShopAdminController()).CopyProduct(null, new[] { "prod-mikina" }, "/zpet")).Data;
            var copy = repo.GetQueryForSchema("Product").WhereEquals("Title", "Mikina Hoodie kopie").CastTo<Product>().Single();
            Assert.Contains("uuid=" + copy.UUID, result.RedirectUrl);
            Assert.Equal(new[] { "/img/mikina.jpg" }, copy.Images.Select(it => it.Image));
            // The copied image is new content with its own UUID but the same image path.
            Assert.NotEqual(image.UUID, copy.Images.Single().UUID);
            Assert.Equal(original.Parameters.Select(it => it.Value), copy.Parameters.Select(it => it.Value));

            web.Request(new ShopAdminController()).CopyCategory("cat-tricka", null, null);
            var category = repo.GetQueryForSchema("Tree").WhereEquals("Title", "Trička kopie").First();
            // The copied category keeps the parent of the original.
            Assert.Equal("cat-obleceni", category.ParentUUID);
            // Removes the copies and the added image so that later tests see the sample data
            // unchanged.
            copy.Delete();
            image.Delete();
            Kooboo.CMS.Content.Persistence.SqlTextContentProvider.Delete(category);
        }

        [Fact]
        public void CreateLeadsToTheHostsCreatePage()
        {
            var result = (RedirectToRouteResult)web.Request(new ShopAdminController()).Create("catalog", "base", "Products", null, "/zpet");
            Assert.Equal("ElvavexModule", result.RouteValues["area"]);
            Assert.Equal("TextContent", result.RouteValues["controller"]);
            Assert.Equal("Create", result.RouteValues["action"]);
            Assert.Equal("Products", result.RouteValues["parentFolder"]);
        }

        [Fact]
        public void ProductToolbarCopies()
        {
            var controller = web.Request(new ShopAdminController());
            controller.RouteData.Values["action"] = "Products";
            var buttons = Kooboo.CMS.Sites.Extension.UI.TopToolbar.ToolbarButtons.GetToolbarButtons(controller.ControllerContext.RequestContext).SelectMany(it => it.Buttons);
            // The Products page offers the copy command as its only toolbar button.
            Assert.Equal(new[] { "CopyProduct" }, buttons.Select(it => it.CommandTarget.Action));
        }

        [Fact]
        public void DeletingAProductDeletesItsTextVariants()
        {
            var repo = new Repository("base");
            var product = new Product("Products", repo) { Title = "Čepice", PriceWithVat = 150, Variants = new List<ProductVariant> { new ProductVariant { Title = "zimní" } } };
            product.Save();
            var variant = product.Variants.Single();

            // Deleting the product also deletes its text variant.
            repo.GetObject<Product>(product.UUID).Delete();

            Assert.Null(repo.GetObject<ProductVariant>(variant.UUID));
        }

        [Fact]
        public void MissingVatRateIsCreatedOncePublished()
        {
            var repo = new Repository("base");
            repo.GetObject<VatRate>("vat-15").Delete();
            // Building the service twice, after rate 0.15 was deleted, must bring that rate back
            // exactly once and published, next to the rates 0 and 0.21.
            new SiteShopService("base");
            new SiteShopService("base");
            var rates = repo.GetQueryForSchema("VatRate").CastTo<VatRate>().ToList();
            Assert.Equal(new[] { 0M, 0.15M, 0.21M }, rates.Select(it => it.Rate).OrderBy(it => it));
            Assert.True(rates.All(it => it.Published));
        }
    }
}
