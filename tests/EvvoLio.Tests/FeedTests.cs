/*
 * Tests the XML product feeds that the shop controller writes. A fixed set of products in the Feed
 * folder is rendered through the Heureka and Zbozi views. The tests check which products and
 * variants become items, their prices, category texts and image links, the copy saved to a file,
 * and where a product's category text comes from. The feed helper executes the action's result and
 * parses what the test's Web wrote to its output.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using System.Xml.Linq;
using EvvoLio.Controllers;
using EvvoLio.Models.Contents;
using EvvoLio.Services;
using Elvavex.Helpers;
using Kooboo.CMS.Content.Models;
using Xunit;

namespace EvvoLio.Tests
{
    public class FeedTests
    {
        readonly Web web = new Web();
        /// <summary>
        /// Static, so the products are saved only once even though xUnit builds a new instance for
        /// each test; a second save would double the feed's items.
        /// </summary>
        static bool created;

        public FeedTests()
        {
            if (created) return;
            created = true;
            var repo = new Repository("base");
            RepositoryHelper.CheckFolder(repo, "Feed", "Product");
            // Three products: one without an image or text; one with an image, text, a Heureka
            // tree and two variants; and an unpublished one that no feed should list.
            new Product("Feed", repo) { Title = "Bez obrázku", PriceWithVat = 50, Published = true }.Save();
            var varied = new Product("Feed", repo) { Title = "Dvě varianty", PriceWithVat = 100, Image = "/images/a.jpg", Text = "<p>Text</p>", HeurekaTree = "hk-mikiny", Published = true };
            // Variant A has its own price of 110; variant B has none.
            varied.Variants = new List<ProductVariant> { new ProductVariant { Title = "A", PriceWithVat = 110 }, new ProductVariant { Title = "B" } };
            varied.Save();
            new Product("Feed", repo) { Title = "Skrytý", PriceWithVat = 70, Published = false }.Save();
        }

        List<XElement> feed(string view, string saveFile = "", string filter = "")
        {
            var controller = web.Request(new ShopController());
            // The result is executed here, as MVC would do after the action, so that the feed is
            // written to the output and, given saveFile, to that file.
            controller.XmlProducstFeed("base", "Feed", view, filter, saveFile).ExecuteResult(controller.ControllerContext);
            // Each child of the root is one feed item.
            return XDocument.Parse(web.Output.ToString().Trim()).Root.Elements().ToList();
        }

        static string value(XElement item, string name)
        {
            // Matches on the local name so the feed's XML namespace does not matter; a missing
            // element gives null.
            return item.Elements().Where(it => it.Name.LocalName == name).Select(it => it.Value).FirstOrDefault();
        }

        [Fact]
        public void HeurekaFeedHasAnItemPerProductAndTextVariant()
        {
            var items = feed("Xml.Heureka");
            // The unpublished product is left out, and the product with variants gives one item
            // per variant, named by its title followed by the variant's title.
            Assert.Equal(new[] { "Bez obrázku", "Dvě varianty A", "Dvě varianty B" }, items.Select(it => value(it, "PRODUCTNAME")).OrderBy(it => it));
            var a = items.Single(it => value(it, "PRODUCTNAME") == "Dvě varianty A");
            // The comma is replaced because the price text depends on the culture. The category
            // text comes from the hk-mikiny tree, and the image path is made absolute on the
            // request's host.
            Assert.Equal(new[] { "110.0", "Oblečení a móda | Mikiny", "http://127.0.0.1/images/a.jpg" }, new[] { value(a, "PRICE_VAT").Replace(',', '.'), value(a, "CATEGORYTEXT"), value(a, "IMGURL") });
            // Filtering on the title leaves only the two variant items.
            Assert.Equal(new[] { "Dvě varianty A", "Dvě varianty B" }, feed("Xml.Heureka", filter: "Title=Dvě varianty").Select(it => value(it, "PRODUCTNAME")).OrderBy(it => it));
        }

        [Fact]
        public void ZboziFeedHasAnItemPerProductAndTextVariant()
        {
            var items = feed("Xml.ZboziCZ");
            Assert.Equal(3, items.Count);
            // A product without text gets a DESCRIPTION element with an empty value; a missing
            // element would give null and fail.
            Assert.Equal("", value(items.Single(it => value(it, "PRODUCTNAME") == "Bez obrázku"), "DESCRIPTION"));
        }

        [Fact]
        public void FeedIsAlsoSavedToTheGivenFile()
        {
            Assert.Equal(3, feed("Xml.Heureka", "heureka-test.xml").Count);
            var file = Elvavex.Services.ServiceFactory.VirtualPathProvider.GetPhysicalPath("~/heureka-test.xml");
            // The file must hold exactly what the response wrote, and it is deleted afterwards so
            // later runs start without it.
            Assert.Equal(web.Output.ToString(), File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void CategoryTextComesFromTheFeedTreeThenTheCatalogueTree()
        {
            var repo = new Repository("base");
            // With no HeurekaTree, the text falls back to the cat-tricka catalogue tree, joined
            // with the given separator. A product with neither tree gives an empty string.
            var product = new Product("Feed", repo) { Title = "Jen strom", TreeUUID = "cat-tricka" };
            Assert.Equal("Oblečení | Trička", ServiceFactory.CatalogService.GetXmlCategoryText(product, "HeurekaTree", " | "));
            Assert.Equal("", ServiceFactory.CatalogService.GetXmlCategoryText(new Product("Feed", repo), "HeurekaTree", " | "));
        }
    }
}
