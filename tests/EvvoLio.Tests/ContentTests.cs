using System.Collections.Generic;
using System.Linq;
using Elvavex.Helpers;
using Elvavex.Models.Contents;
using EvvoLio.Models.Contents;
using EvvoLio.Services;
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

        Product product(string title)
        {
            var p = new Product("Archive", repo) { Title = title, PriceWithVat = 121, Published = true };
            p.Save();
            return p;
        }

        [Fact]
        public void SampleSiteAnswersWithItsShopConfig()
        {
            var config = ServiceFactory.ShopService.GetConfig(Site.Current);
            Assert.Equal(new[] { "CZK", "EUR" }, config.Currencies.Select(it => it.Currency));
            Assert.Equal("Zásilkovna", config.deliveries["1"].Title);
            Assert.Equal(30, config.deliveries["1"].Payments["1"].PaymentPrice);
        }

        [Fact]
        public void ProductWithVariantsIsQueriedBackAndItsDeleteRelinksVariants()
        {
            var first = product("Varianta A");
            var second = product("Varianta B");
            var main = new Product("Archive", repo) { Title = "Hlavní", Published = true };
            main.Variants = new List<ProductVariant>
            {
                new ProductVariant { Title = "A", VariantProductUUID = first.UUID },
                new ProductVariant { Title = "B", VariantProductUUID = second.UUID }
            };
            main.Save();

            var stored = repo.GetQueryForSchema("ProductVariant").WhereEquals("ProductUUID", main.UUID).CastTo<ProductVariant>().ToList();
            Assert.Equal(new[] { "A", "B" }, stored.Select(it => it.Title));
            Assert.Equal(3, repo.GetObject<Product>(first.UUID).AllProductVariants.Count());

            repo.GetObject<Product>(main.UUID).Delete();

            Assert.Null(repo.GetObject<Product>(main.UUID));
            Assert.Null(repo.GetObject<ProductVariant>(stored[0].UUID));
            Assert.Equal(first.UUID, repo.GetObject<ProductVariant>(stored[1].UUID).ProductUUID);
        }

        [Fact]
        public void OrderIsReadBackWithAddressAndItems()
        {
            var order = new Order("Orders~eshop", repo) { Number = "20260001" };
            order.Address.Name = "Jana";
            order.Address.City = "Brno";
            order.Save();
            foreach (var title in new[] { "Tričko", "Mikina" })
                new OrderItem("Orders~eshop~Items", repo) { OrderUUID = order.UUID, Title = title, Amount = 1 }.Save();

            var loaded = repo.GetObject<Order>(order.UUID);
            Assert.Equal("Jana", loaded.Address.Name);
            Assert.Equal("Brno", loaded.Address.City);
            Assert.Equal(new[] { "Tričko", "Mikina" }, loaded.OrderItems.Select(it => it.Title));
        }

        [Fact]
        public void RolledBackTransactionLeavesNothing()
        {
            string uuid, kept;
            using (var transaction = repo.BeginTransaction())
            {
                kept = product("Potvrzený").UUID;
                transaction.Commit();
                uuid = product("Vrácený").UUID;
                Assert.NotNull(repo.GetObject<Product>(uuid));
                transaction.Rollback();
            }
            Assert.Null(repo.GetObject<Product>(uuid));
            Assert.NotNull(repo.GetObject<Product>(kept));
        }

        [Fact]
        public void Version9MovesOrderCompanyIntoAddress()
        {
            var address = new Address("Orders~eshop~Address", repo) { Name = "Petr" };
            address.Save(repo);
            ContentDatabase.Execute("base", "INSERT INTO [base.Order] (UUID, FolderName, AddressUUID, Company) VALUES ('old-order', 'Orders~eshop', @p0, 'ACME s.r.o.')", address.UUID);
            ContentDatabase.Execute("base", "UPDATE [base.__SchemaVersion] SET Version = 8 WHERE SchemaName = 'Order'");

            Elvavex.Services.ServiceFactory.SchemaVesionManager.Upgrade("base");

            Assert.Equal("ACME s.r.o.", repo.GetObject<Order>("old-order").Company);
        }
    }
}
