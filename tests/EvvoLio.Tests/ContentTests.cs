/*
 * Checks how content models persist in the base repository: a product saved with variants and then
 * deleted, models read back through their data contracts, and the Order schema upgraded from
 * version 8. The constructor starts the host and sets the static Site.Current before every test.
 * Because that state is shared across tests, the assembly attribute makes all the tests run one at
 * a time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Elvavex.Helpers;
using Elvavex.Models.Contents;
using EvvoLio.Models.Contents;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;
using Kooboo.CMS.Sites.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvvoLio.Tests
{
    public class ContentTests
    {
        readonly Repository repo;

        public ContentTests()
        {
            Host.Start();
            Site.Current = new Site("base").AsActual();
            repo = Elvavex.Services.ServiceFactory.DataRepository.GetRepository("base", false);
        }

        /// <summary>
        /// Saves a published product priced 121 with VAT in the Archive folder, to serve as a
        /// variant's target.
        /// </summary>
        Product product(string title)
        {
            var p = new Product("Archive", repo) { Title = title, PriceWithVat = 121, Published = true };
            p.Save();
            return p;
        }

        [Fact]
        public void ProductWithVariantsIsQueriedBackAndItsDeleteRelinksVariants()
        {
            var first = product("Varianta A");
            var second = product("Varianta B");
            var main = new Product("Archive", repo) { Title = "Hlavní", Published = true };
            // The main product has no price; its two variants point at the two saved products.
            main.Variants = new List<ProductVariant>
            {
                new ProductVariant { Title = "A", VariantProductUUID = first.UUID },
                new ProductVariant { Title = "B", VariantProductUUID = second.UUID }
            };
            main.Save();

            // The variants are stored as ProductVariant rows keyed by the main product's UUID and
            // come back in the order they were given.
            var stored = repo.GetQueryForSchema("ProductVariant").WhereEquals("ProductUUID", main.UUID).CastTo<ProductVariant>().ToList();
            Assert.Equal(new[] { "A", "B" }, stored.Select(it => it.Title));
            // A product that is only a variant target still reaches the whole set; the test
            // expects 3 products.
            Assert.Equal(3, repo.GetObject<Product>(first.UUID).AllProductVariants.Count());

            // Deleting the main product removes it and the row of variant A. Row B stays and now
            // names the first variant's product as its ProductUUID.
            repo.GetObject<Product>(main.UUID).Delete();

            Assert.Null(repo.GetObject<Product>(main.UUID));
            Assert.Null(repo.GetObject<ProductVariant>(stored[0].UUID));
            Assert.Equal(first.UUID, repo.GetObject<ProductVariant>(stored[1].UUID).ProductUUID);

            // a variant without a product of its own, read back through its data contract, has its own gallery
            var serializer = new DataContractSerializer(typeof(ProductVariant));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, new ProductVariant("Archive~Variants", repo) { Title = "C" });
            stream.Position = 0;
            // DataContractSerializer skips constructors, and Assert.Empty fails on null, so the
            // deserialized variant must still give a non-null, empty Images.
            Assert.Empty(((ProductVariant)serializer.ReadObject(stream)).Images);
        }

        [Fact]
        public void Version9MovesOrderCompanyIntoAddress()
        {
            // The address sits in the Orders~eshop~Address folder, and both raw order rows below
            // refer to it.
            var address = new Address("Orders~eshop~Address", repo) { Name = "Petr" };
            address.Save(repo);
            // an earlier order of the same address had no company
            ContentDatabase.Execute("base", "INSERT INTO [base.Order] (UUID, FolderName, AddressUUID, Company) VALUES (@p0, @p1, @p2, @p3)", "older-order", "Orders~eshop", address.UUID, "");
            ContentDatabase.Execute("base", "INSERT INTO [base.Order] (UUID, FolderName, AddressUUID, Company) VALUES (@p0, @p1, @p2, @p3)", "old-order", "Orders~eshop", address.UUID, "ACME s.r.o.");
            // Setting the Order schema back to version 8 makes Upgrade run its later steps over
            // these rows.
            ContentDatabase.Execute("base", "UPDATE [base.__SchemaVersion] SET Version = @p0 WHERE SchemaName = @p1", 8, "Order");

            Elvavex.Services.ServiceFactory.SchemaVesionManager.Upgrade("base");

            // The order that had ACME s.r.o. must show it after the upgrade, even though the older
            // order on the same address has an empty company.
            Assert.Equal("ACME s.r.o.", repo.GetObject<Order>("old-order").Company);
        }
    }
}
