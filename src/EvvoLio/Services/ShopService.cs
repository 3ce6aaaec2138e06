/*
 * Shop helper registered as a singleton: it keeps a process-wide, lock-guarded cache of per-site
 * SiteShopService objects, reads or creates a site's ShopConfig, builds product and variant view
 * models, and keeps list models in session and cookies. Front currency is looked up from request
 * items, then the session, then a cookie, then a cached site default. Stored prices are converted
 * by dividing by the currency Rate, applying its Coefficient and rounding to its DecimalPoints
 * before formatting.
 */
using Elvavex;
using Elvavex.CMS.Eshop.Services;
using Elvavex.Helpers;
using EvvoLio.Models.Contents;
using Kooboo.CMS.Common.Persistence.Non_Relational;
using Kooboo.CMS.Common.Runtime;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Content.Services;
using Kooboo.CMS.Sites.Extension;
using Kooboo.CMS.Sites.Models;
using Kooboo.CMS.Sites.Services;
using Kooboo.CMS.Sites.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;

namespace EvvoLio.Services
{
    /// <summary>
    /// Service specific api for website tasks
    /// </summary>
    [Dependency(typeof(ShopService), ComponentLifeStyle.Singleton, Order = 1)]
    public class ShopService
    {
        /// <summary>
        /// GetConfig uses this module key when none is given, so the config name becomes
        /// Shop.eshop.
        /// </summary>
        public static string DefaultModuleKey = "eshop";
        

        /// <summary>
        /// Static VAT rates shared by every instance and exposed only through the virtual rate
        /// properties; 0.15 means 15 %.
        /// </summary>
        protected static double lowVatCurrentRate = 0.15;
        protected static double highVatCurrentRate = 0.21;

        /// <summary>
        /// Per-site services keyed by site name and shared process-wide; every read and write in
        /// this class locks on the dictionary itself.
        /// </summary>
        private static Dictionary<string, SiteShopService> services = new Dictionary<string, SiteShopService>();

        /// <summary>
        /// Flat view of a product or one of its variants; ScriptIgnore keeps the entity references
        /// out of JavaScriptSerializer output, so only ids, title and key are serialized.
        /// </summary>
        public class ProductVariantViewModel
        {
            
            public string ProductUUID { get; set; }
            public string VariantUUID { get; set; }
            public string VariantProductUUID { get; set; }
            public bool IsMainProduct { get; set; }
            public string Title { get; set; }
            public string UserKey { get; set; }
            [ScriptIgnore]
            public ProductVariant Variant { get; set; }
            [ScriptIgnore]
            public Product MainProduct { get; set; }
            [ScriptIgnore]
            public Product Product { get; set; }

            public ProductVariantViewModel()
            {
                IsMainProduct = false;
            }
            public ProductVariantViewModel(Product product) : this()
            {
                if (product != null)
                {
                    Product = product;
                    Title = product.Title;
                    UserKey = product.UserKey;
                    VariantProductUUID = product.UUID;
                }

            }

            /// <summary>
            /// Chains to the product constructor with the variant's own product, so Title, UserKey
            /// and VariantProductUUID come from that product when it exists; without one, the title
            /// is composed from the main product: main Shirt and variant Red give Shirt Red.
            /// </summary>
            public ProductVariantViewModel(ProductVariant variant) : this(variant.VariantProduct)
            {
                Variant = variant;
                MainProduct = variant.Product;
                ProductUUID = variant.ProductUUID;
                VariantUUID = variant.UUID;
                // A variant row that points back at its own main product stands for the main
                // product itself.
                IsMainProduct = variant.ProductUUID == variant.VariantProductUUID;
                if (variant.VariantProduct == null)
                {
                    Title = MainProduct.Title + " " + variant.Title;
                    UserKey = MainProduct.UserKey;
                }
            }
        }


        /// <summary>
        /// Gets the default site service.
        /// </summary>
        /// <returns></returns>
        public virtual SiteShopService GetDefaultSiteService()
        {
            // Order: current site, then a cached service whose site uses the current repository,
            // then any cached service, then the first root site. GetSiteService creates a service
            // for any name, so whenever Site.Current is set the first step already gives the
            // result.
            SiteShopService shopService = null;
            //Find by current site
            if (Site.Current != null)
            {
                shopService = GetSiteService(Site.Current.FullName);                
            }

            //Find by current repository
            lock (services)
                if (shopService == null && Repository.Current!=null)
                {
                    var repositoryService = services.Values.FirstOrDefault(it => it.site.Repository == Repository.Current.Name);
                    if (repositoryService != null)
                    {
                        shopService = repositoryService;
                    }
                }

            //Find by the first set service
            lock (services)
                if (shopService == null && services.Any())
                {
                    // Dictionary order is not defined, so this is whichever cached service
                    // enumerates first.
                    shopService = services.Values.FirstOrDefault();
                }

            //Get the first site
            if (shopService == null)
            {
                var site = Kooboo.CMS.Sites.Services.ServiceFactory.SiteManager.AllRootSites().FirstOrDefault();
                shopService = GetSiteService(site.Name);
            }

            //Throw exception because no site was founded
            if(shopService == null) throw new Exception("Cannot find Default site ShopService.");

            return shopService;
        }

        /// <summary>
        /// Gets the service for site.
        /// </summary>
        /// <param name="siteName">The site name.</param>
        /// <returns></returns>
        public virtual SiteShopService GetSiteService(string siteName)
        {
            lock(services)
            {
                // Lookup and add share one lock, so concurrent first requests for a site create a
                // single SiteShopService and never Add the same key twice; a missing entry is
                // treated as null.
                var service = services.GetValue<SiteShopService>(siteName);
                if (service == null)
                {
                    service = new SiteShopService(siteName, "");
                    services.Add(siteName, service);
                }
                return service;
            }
        }

        /// <summary>
        /// Get ShopConfig configured for the site
        /// </summary>
        /// <returns></returns>
        public virtual EvvoLio.Cms.Config.ShopConfig GetConfig(Site site, string moduleKey = "")
        {
            if (site == null) throw new ArgumentNullException("site");

            if (string.IsNullOrEmpty(moduleKey)) moduleKey = DefaultModuleKey;

            var config = Elvavex.Services.ServiceFactory.ConfigManager.Get<EvvoLio.Cms.Config.ShopConfig>(site, moduleKey, true, true);

            if (config == null)
            {
                // With no stored config, a new ShopConfig is resolved from the container with the
                // site and the name Shop.{moduleKey}, then saved, so a missing config is created
                // on first access.
                if (config == null) config = EngineContext.Current.Resolve<EvvoLio.Cms.Config.ShopConfig>(new Parameter("site", site), new Kooboo.CMS.Common.Runtime.Parameter("name", "Shop." + moduleKey));

                Elvavex.Services.ServiceFactory.ConfigManager.Save(config);
            }
            return config;
        }

        /// <summary>
        /// Get ShopConfig configured for the site
        /// </summary>
        /// <returns></returns>
        public virtual EvvoLio.Cms.Config.ShopConfig GetConfig(string siteName, string moduleKey = "")
        {
            if (string.IsNullOrWhiteSpace(siteName)) throw new ArgumentNullException("siteName");
            if (string.IsNullOrEmpty(moduleKey)) moduleKey = DefaultModuleKey;

            // Unlike the Site overload, this one builds the site from its name and returns
            // whatever the config manager gives back, with no create-and-save step.
            var site = new Site(siteName).AsActual();
            try 
            {
                return Elvavex.Services.ServiceFactory.ConfigManager.Get<EvvoLio.Cms.Config.ShopConfig>(site, moduleKey, true, true);
            }
            catch(Exception e)
            {                
                throw e;
            }
        }

        public virtual decimal GetExchangeRate(string rateCode, string siteName = "", string moduleKey = "")
        {
            // An empty siteName means the current site; the currency is matched by exact code, and
            // an unknown code throws with the module key and site in the message.
            var site = string.IsNullOrEmpty(siteName)?Site.Current:new Site(siteName).AsActual();
            var config = GetConfig(site, moduleKey);
            var rate = config.Currencies.FirstOrDefault(it=>it.Currency == rateCode);

            if (rate == null) throw new Exception(@"Rate with code '{0}' was not found in ShopConfig '{1}' site '{2}'".FormatWith(rateCode, config.ModuleKey, site.FullName));

            return rate.Rate;
        }

        /// <summary>
        /// Gets the variant view models list by the UUID list. This is preffered variants stated as list.
        /// </summary>
        /// <param name="productUUID">UUID of any variant for separating of variations</param>
        /// <param name="repositoryName"></param>
        /// <returns></returns>
        public virtual List<ProductVariantViewModel> GetVariantsListViewModel(string productUUID, string repositoryName)
        {
            // Returns null, not an empty list, for an empty UUID or a product that is not found.
            if (string.IsNullOrEmpty(productUUID)) return null;
            var variantViews = new List<ProductVariantViewModel>();
            var repository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(repositoryName, false);
            var product = repository.GetObject<Product>(productUUID);
            if (product == null) return null;

            // Finds rows that list this product as a variant product of a different main product;
            // a main product's row for itself is excluded.
            var variants = repository.GetQueryForSchema("ProductVariant").WhereEquals("VariantProductUUID", productUUID).CastTo<ProductVariant>().Where(it => it.ProductUUID != productUUID);
            if (variants.Any())
            {
                // When the product is a variant of exactly one main product, that main product's
                // list is built instead: asking for variant product V of main M returns M's list.
                // A product listed under several main products throws.
                if (variants.Count() > 1) throw new Exception(@"Product '{0}' uuid: '{1}' is multiple in variants.".FormatStr(product.Title, product.UUID));
                return GetVariantsListViewModel(variants.First().ProductUUID, repositoryName);
            }
            else
            {
                // Otherwise the product is a main product: it goes first, flagged IsMainProduct,
                // followed by one entry per item in its Variants.
                variantViews.Add(new ProductVariantViewModel(product) { ProductUUID = product.UUID, IsMainProduct = true, MainProduct = product });
                foreach (var item in product.Variants)
                {
                    variantViews.Add(new ProductVariantViewModel(item));
                }
                return variantViews;
            }
        }

        /// <summary>
        /// Clone Product with images content and parameters
        /// </summary>
        /// <param name="product"></param>
        /// <returns></returns>
        public virtual EvvoLio.Models.Contents.Product CloneProduct(EvvoLio.Models.Contents.Product product)
        {
            // Passes true and the Images and Parameters field names to Clone, then appends kopie
            // to the title; nothing is saved here.
            var newProduct = product.Clone<EvvoLio.Models.Contents.Product>(true, new[] { "Images", "Parameters" });
            newProduct.Title = newProduct.Title + " kopie";
            return newProduct;
        }
        /// <summary>
        /// Gets the product list model stored in Sessions or Cookies
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="repositoryName">Name of the repository</param>
        /// <returns></returns>
        public virtual T GetProductListModel<T>(string key, string repositoryName = "", bool createNewIfNotExist = true, bool checkInCookies = true)
            where T : EvvoLio.Models.IProductListModel, new()
        {
            // Without an HTTP context or session there is nowhere to keep the model, so default(T)
            // is returned.
            if (HttpContext.Current == null || HttpContext.Current.Session == null) return default(T);
            // The key is the type name, an underscore and the formatted key, and it names both the
            // session entry and the cookie, so different model types sharing a key do not collide.
            var sessionKey = String.Format("{1}_{0}", key.FormatAsClassname(), typeof(T).Name);
            var productListModel = HttpContext.Current.Session.GetValue<T>(sessionKey);
            if (productListModel == null)
            {
                // An empty repositoryName is resolved by the data repository service and then
                // replaced by that repository's name, so the model carries a concrete name.
                var repository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(repositoryName, false);
                if (string.IsNullOrEmpty(repositoryName)) repositoryName = repository.Name;

                if (checkInCookies)
                {
                    // A cookie of the same name rebuilds the model from its CookieString when the
                    // session no longer holds it.
                    var requestCookie = HttpContext.Current.Request.Cookies.Get(sessionKey);
                    if (requestCookie != null)
                    {
                        productListModel = new T() { RepositoryName = repositoryName, DataRepository = repository }; ;
                        productListModel.CookieString = requestCookie.Value;
                    }
                }

                if (productListModel == null && createNewIfNotExist) productListModel = new T() { RepositoryName = repositoryName, DataRepository = repository };
            }

            // The cookie is rewritten on each call with the model's CookieString at that moment,
            // and the model is stored back in the session, so changes made to the returned object
            // reach the cookie only on the next call.
            if (checkInCookies && productListModel != null) HttpContext.Current.Response.Cookies.Add(new System.Web.HttpCookie(sessionKey, productListModel.CookieString));

            if (productListModel != null) HttpContext.Current.Session.SetValue(sessionKey, productListModel);
            return productListModel;
        }
        /// <summary>
        /// LowVat current rate for currency.
        /// </summary>
        /// <value>
        /// The low vat current rate.
        /// </value>
        public virtual double LowVatCurrentRate { get{ return lowVatCurrentRate; } }

        public virtual double HighVatCurrentRate{get{ return highVatCurrentRate; }}

        /// <summary>
        /// Read from whichever site service GetDefaultSiteService picks, so it throws when that
        /// method does.
        /// </summary>
        public virtual double DefaultVatRate
        {
            get { return GetDefaultSiteService().DefaultVatRate; }
        }

        /// <summary>
        /// Last-resort currency: CZK at rate 1 with no decimals and coefficient 1, so GetFrontPrice
        /// changes amounts only by rounding to whole units; SetDefaultCurrency replaces it for the
        /// whole process.
        /// </summary>
        private static Cms.Config.FrontCurrency defaultCurrency = new Cms.Config.FrontCurrency() { Currency = "CZK", Rate = 1, Symbol = ",- Kč", DecimalPoints = 0, AutomaticUpdate = false, Coefficient = 1 };

        /// <summary>
        /// Per-site cache filled by GetDefaultCurrency; the shown code only adds entries, never
        /// removes them.
        /// </summary>
        public static Dictionary<string, Cms.Config.FrontCurrency> DefaultCurrencies = new Dictionary<string, Cms.Config.FrontCurrency>();

        /// <summary>
        /// Gets the default price type.
        /// </summary>
        /// <value>
        /// The default price type.
        /// </value>
        public virtual EvvoLio.Cms.Config.PriceType DefaultPriceType
        {
            get { return GetDefaultSiteService().PriceType; }
        }

        /// <summary>
        /// Sets the default currency.
        /// </summary>
        /// <param name="currencyKey">The currency key.</param>
        /// <param name="takeFromSite">The take from site.</param>
        /// <exception cref="System.Exception"></exception>
        public virtual void SetDefaultCurrency(string currencyKey, string takeFromSite)
        {
            // Copies a currency from the named site's config into the static fallback used
            // whenever no site name is given; entries already in DefaultCurrencies are not
            // updated.
            var siteService = GetSiteService(takeFromSite);
            if (siteService == null) throw new Exception(@"Site '{0}' is not registered in ShopService.".FormatWith(takeFromSite));
            var currentCurrency = siteService.ShopConfig.Currencies.FirstOrDefault(it=>it.Currency == currencyKey);
            if (currentCurrency == null) throw new Exception(@"Currency '{0}' is not defined in site '{1}'.".FormatWith(currencyKey, takeFromSite));
            defaultCurrency = currentCurrency;
        }

        /// <summary>
        /// Sets the front currency into publish session and cookies.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="currencyKey">The currency key.</param>
        /// <returns></returns>
        /// <exception cref="System.Exception">
        /// </exception>
        public virtual EvvoLio.Cms.Config.FrontCurrency SetFrontCurrency(string siteName, string currencyKey)
        {
            if (string.IsNullOrEmpty(currencyKey)) throw new ArgumentNullException("currencyKey");
            if (string.IsNullOrEmpty(siteName)) throw new ArgumentNullException("siteName");

            SiteShopService siteService = GetSiteService(siteName);
            if (siteService == null) throw new Exception(@"Site '{0}' is not registered in ShopService.".FormatWith(siteName));

            // An unlisted key is accepted only when it equals the site's default currency code,
            // for example the built-in CZK fallback.
            var currentCurrency = siteService.ShopConfig.Currencies.FirstOrDefault(it => it.Currency == currencyKey);
            if (currentCurrency == null)
            {
                //use default value if currency was not found

                currentCurrency = GetDefaultCurrency(siteName);
                if (currentCurrency.Currency != currencyKey) throw new Exception(@"Site '{0}' has not currency for '{1}'.".FormatWith(siteName, currencyKey));
            }

            if (HttpContext.Current == null || HttpContext.Current.Session == null) throw new Exception(@"HttpContext or session is not active.");
            var sessionKey = @"FrontCurrency_{0}".FormatWith(siteName);
            // Stored under FrontCurrency_{siteName} in three places: request items so later reads
            // in this request see it at once, the session for later requests, and a 30-day cookie
            // that holds only the code, so the choice outlives the session.
            HttpContext.Current.Items.SetValue(sessionKey, currentCurrency);
            HttpContext.Current.Session.SetValue<Cms.Config.FrontCurrency>(sessionKey, currentCurrency);
            if (HttpContext.Current.Request != null) HttpContext.Current.Response.Cookies.Add(new HttpCookie(sessionKey, currencyKey) { Expires = DateTime.Now.AddDays(30)});
            return currentCurrency;
        }

        /// <summary>
        /// Gets the front price with current currency and defined rate
        /// </summary>
        /// <param name="currency"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        public virtual decimal GetFrontPrice(Cms.Config.FrontCurrency currency, decimal price, bool useCoefficient = true, bool roundResult = true)
        {
            // Stored prices are divided by Rate, so a Rate of 0 throws DivideByZeroException; 2500
            // at rate 25 gives 100, and a coefficient of 1.1 makes it 110. A coefficient of 0 or 1
            // is skipped.
            price = price / currency.Rate;
            if ((currency.Coefficient != 0 && currency.Coefficient != 1) && useCoefficient) price = price * currency.Coefficient;
            if (roundResult)
            {
                // Negative DecimalPoints round to tens, hundreds and so on: 1234 with -2 gives
                // powNum 100, Math.Round(12.34) = 12, result 1200. Decimal Math.Round rounds
                // halves to even, so 12.5 becomes 12.
                var dp = currency.DecimalPoints;
                if (dp < 0)
                {
                    decimal powNum = (decimal)Math.Pow(10, -dp);
                    price = Math.Round(price / powNum) * powNum;
                }
                else price = Math.Round(price, dp);
            }
            return price;
        }

        public virtual Cms.Config.FrontCurrency GetFrontCurrency(string siteName)
        {
            if (string.IsNullOrEmpty(siteName)) throw new ArgumentNullException("siteName");
            var sessionKey = @"FrontCurrency_{0}".FormatWith(siteName);
            var contextCurrency = Context.GetItem<Cms.Config.FrontCurrency>(sessionKey);
            if (contextCurrency != null) return contextCurrency;
            else
            {
                var currentCurrency = Session.GetItem<Cms.Config.FrontCurrency>(sessionKey);
                if (currentCurrency == null && HttpContext.Current != null && HttpContext.Current.Request != null)
                {
                    var cookie = HttpContext.Current.Request.Cookies[sessionKey];
                    // A cookie code is used only if the site still lists that currency;
                    // SetFrontCurrency then restores the request item, the session entry and the
                    // cookie.
                    if (cookie != null && GetSiteService(siteName).ShopConfig.Currencies.Any(it => it.Currency == cookie.Value)) return SetFrontCurrency(siteName, cookie.Value);
                }

                currentCurrency = currentCurrency ?? GetDefaultCurrency(siteName);
                // Only the request-level item is set here, so a session or default result is
                // looked up again on the next request.
                Context.SetItem(sessionKey, currentCurrency);
                return currentCurrency;
            }
        }

        /// <summary>
        /// Formats the front price
        /// </summary>
        /// <param name="price">The price.</param>
        /// <param name="addCurrency">if set to <c>true</c> [add currency].</param>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="recalcByRate">if set to <c>true</c> [recalc by rate].</param>
        /// <returns></returns>
        public virtual string FormatFrontPrice(decimal price, bool addCurrency = true, string siteName = null, bool recalcByRate = true)
        {
            if (string.IsNullOrEmpty(siteName)) siteName = Site.Current.FullName;

            var currency = GetFrontCurrency(siteName);

            return FormatFrontPrice(currency, price, addCurrency, recalcByRate);
        }

        public virtual string FormatFrontPrice(string siteName, string currencyKey, decimal price, bool addCurrency = true, bool recalcByRate = true)
        {
            if (string.IsNullOrEmpty(siteName)) siteName = Site.Current.FullName;
            var siteConfig = GetSiteService(siteName);
            
            // An unknown currency key, or a config with no currency list, falls back to the site's
            // default currency instead of failing.
            var currency = siteConfig.ShopConfig.Currencies !=null ? (siteConfig.ShopConfig.Currencies.FirstOrDefault(it=>it.Currency == currencyKey) ?? GetDefaultCurrency(siteName)) : GetDefaultCurrency(siteName);
            return FormatFrontPrice(currency, price, addCurrency, recalcByRate);
        }


        public virtual string FormatFrontPrice(Cms.Config.FrontCurrency currency, decimal price, bool addCurrency = true, bool recalcByRate = true)
        {
            // With recalcByRate false, the price is formatted as given, with no rate, coefficient
            // or rounding.
            if (recalcByRate) price = GetFrontPrice(currency, price);
            var decimalPoints = currency.DecimalPoints;
            // Negative DecimalPoints are shown with zero decimals; 1234.5 with the fallback
            // currency is rounded to 1234 and printed as 1,234 in a culture that groups with
            // commas, then the symbol is appended.
            if (decimalPoints < 0) decimalPoints = 0;
            return string.Format(@"{0:N" + decimalPoints + @"}{1}", price, addCurrency ? currency.Symbol : @"");
        }

        public virtual Cms.Config.FrontCurrency GetDefaultCurrency(string siteName)
        {
            if (string.IsNullOrEmpty(siteName)) return defaultCurrency;

            lock (DefaultCurrencies)
                if (DefaultCurrencies.ContainsKey(siteName)) return DefaultCurrencies[siteName];

            var service = GetSiteService(siteName);
            if (service != null)
            {
                Cms.Config.FrontCurrency siteCurrency = null;
                // A site custom field named Currency selects the currency by code, and without
                // that field the first configured currency is used; a field naming a code the
                // config lacks yields the static fallback, not the first configured currency.
                if (service.site != null && service.site.CustomFields != null && service.site.CustomFields.ContainsKey("Currency"))
                    siteCurrency = service.ShopConfig.Currencies.FirstOrDefault(it => it.Currency == service.site.CustomFields["Currency"]);
                else siteCurrency = service.ShopConfig.Currencies.FirstOrDefault();

                if (siteCurrency == null) siteCurrency = defaultCurrency;
                // The cache is read and written under separate locks, so two callers may both
                // compute a site's default before it is stored.
                lock (DefaultCurrencies)
                    DefaultCurrencies.SetValue(siteName, siteCurrency);
                return siteCurrency;
            }
            else return defaultCurrency;
        }
    }
}
