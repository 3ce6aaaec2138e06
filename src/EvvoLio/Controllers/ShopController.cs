/*
 * Serves the e-shop admin and front-end endpoints: editing the shop configuration, turning product
 * variants into standalone products, cloning and removing variants, VAT price arithmetic, an XML
 * product feed, payment calls and currency selection. Most JSON actions run their work inside
 * RunWithTry, so errors come back in the result object and are not thrown. The variant conversion
 * runs as a progress task: TransformVariantsAsProduct passes transforVariantsAsProducts and the
 * loaded ShopConfig to a TaskProgressModel, and the config's variant type is switched only after
 * the conversion transaction commits. Cloning a variant also clones its linked product, and
 * removing a variant also deletes that product.
 */
using Elvavex.Cms;
using Elvavex.Cms.Mvc;
using Elvavex.Controllers;
using Elvavex.Helpers;
using Elvavex.Models;
using Elvavex.Models.Contents;
using Elvavex.SystemOverride;
using EvvoLio.Cms.Config;
using EvvoLio.Models.Contents;
using EvvoLio.Models.ViewModel;
using EvvoLio.Services;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Persistence;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Sites.Models;
using Kooboo.CMS.Common;
using Kooboo.CMS.Common.Persistence.Non_Relational;
using Kooboo.CMS.Web.Authorizations;
using Kooboo.CMS.Content.Models.Binder;
using Kooboo.CMS.Sites.View;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using JsonResultData = Kooboo.CMS.Common.JsonResultData;

namespace EvvoLio.Controllers
{
    public class ShopController : ElvavexControllerBase
    {
        #region  Config

        /// <summary>
        /// Every action here reads and saves the shop settings through this single lookup on the
        /// current site.
        /// </summary>
        private ShopConfig getConfig()
        {
            return ServiceFactory.ShopService.GetConfig(this.Site, "");
        }
        [Authorization(AreaName = "EvvoLioModule", Group = "Eshop", Name = "Settings", Order = 1)]
        public ActionResult Config()
        {
            ShopConfig model = this.getConfig();

            return View(model);
        }

        [Authorization(AreaName = "EvvoLioModule", Group = "Eshop", Name = "Settings", Order = 1)]
        [HttpPost()]
        public virtual ActionResult SaveConfig()
        {
            var result = new JsonResultData();
            try
            {
                if (ModelState.IsValid)
                {
                    var model = this.getConfig();

                    // Binds the posted form values onto the loaded config, so fields that were not
                    // posted keep their stored values.
                    UpdateModel(model);

                    model.Save();

                    result.ReloadPage = true;
                }
            }
            catch (RuleViolationException ex)
            {
                // Rule violations are turned into per-field ModelState errors so the form can show
                // them next to the fields. Any other exception is reported as a general error.
                foreach (var issue in ex.Issues)
                {
                    ModelState.AddModelError(issue.PropertyName, issue.ErrorMessage);
                }
                result.Success = false;
            }
            catch (Exception ex)
            {
                result.AddException(ex);
                result.Success = false;
            }
            // Runs on success and on both failure paths, so validation errors always reach the
            // client.
            result.AddModelState(ModelState);

            return Json(result);
        }

        public ActionResult TransformVariantsAsProduct()
        {
            // The conversion method is handed over as a callback, and the config travels as
            // ControllerModel so the callback can save the new variant type when it finishes.
            var task = TaskProgressModel.CreateNew(transforVariantsAsProducts, "Convert variants as Products in repository: " + Repository.Current.Name, 500, 1000);
            task.ControllerModel = this.getConfig();

            return View("AdminProgress", task);
        }

        /// <summary>
        /// Copies the variant's image, price, code and EAN onto the product only where the variant
        /// has a value; Published is always overwritten. The title is appended, so "Shirt" with
        /// variant "Red" becomes "Shirt Red". The product is saved before the variant is linked to
        /// its UUID, and the variant's own commercial fields are then cleared.
        /// </summary>
        private static void updateProduct(ProductVariant variant, Product p)
        {
            p.Image = variant.Image ?? p.Image;
            p.Price = variant.Price ?? p.Price;
            p.Code = variant.Code ?? p.Code;
            p.CodeEan = variant.CodeEan ?? p.CodeEan;
            p.Published = variant.Published;
            p.Title = string.Format("{0} {1}", p.Title, variant.Title);

            // The product's gallery is replaced only when the variant has images, each as a clone,
            // so the product does not share image objects with the variant.
            if (variant.Images != null && variant.Images.Any())
            {
                p.Images.Clear();
                foreach (var img in variant.Images)
                    p.Images.Add(img.Clone<GalleryImage>());
            }

            p.Save();

            variant.VariantProductUUID = p.UUID;
            variant.Image = null;
            variant.Price = 0;
            variant.Code = null;
            variant.CodeEan = null;
            variant.Save();
        }
        private void transforVariantsAsProducts(TaskProgressModel progress)
        {
            // The task runs outside the request, so the HttpContext and current repository are
            // restored from the values stored on the progress model.
            progress.RefreshInterval = 500;

            if (System.Web.HttpContext.Current == null)
                System.Web.HttpContext.Current = progress.HttpContext;

            if (Repository.Current == null && !string.IsNullOrEmpty(progress.Repository))
                Repository.Current = new Repository(progress.Repository).AsActual();

            var repository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository("", false);

            // All conversions are one transaction: any exception rolls back every product change
            // and leaves the config unsaved.
            using (var transaction = repository.BeginTransaction())
            {
                try
                {
                    progress.LogMessage("Start converting.", writeLine: true);
                    var products = RepositoryHelper.GetQueryForSchema(repository, "Product").CastTo<Product>();
                    progress.Count = products.Count();

                    foreach (var item in products)
                    {
                        // The first variant without a linked product is skipped here, because it
                        // is merged into the existing product below. Each later unlinked variant
                        // becomes a new cloned product. With variants A, B and C, B and C become
                        // "Shirt B" and "Shirt C", and A's data goes onto the original "Shirt".
                        bool existingItem = true;
                        foreach (var variant in item.Variants)
                        {
                            if (variant.VariantProduct != null)
                                continue;
                            if (existingItem)
                                existingItem = false;
                            else
                            {
                                // The clone is made from the product before the first variant is
                                // merged into it, so it carries the original title and values.
                                var p = item.Clone<Product>(exceptions: "Images");//set without images, after only one can be shares
                                updateProduct(variant, p);//add new item with specified variant without images
                            }
                        }
                        if (item.Variants.Any())
                        {
                            // The first variant is merged into the original product, and then it
                            // and its gallery images are deleted, because the product now holds
                            // its data.
                            var firstVariant = item.Variants.First();
                            updateProduct(firstVariant, item);//add first variant to existing item, in this variant will be images

                            foreach (var gal in firstVariant.Images)
                                gal.Delete();
                            firstVariant.Delete();

                        }


                        // Moves progress forward once per product, whatever happened to its
                        // variants, so Index ends equal to Count.
                        progress.Index++;
                    }
                    progress.LogMessage("Commit transaction", writeLine: true);
                    transaction.Commit();
                    progress.LogMessage("All ok", writeLine: true);
                    progress.LogMessage("Save ShopConfig.", writeLine: true);
                    // Marks the shop as using products as variants only once the transaction has
                    // committed.
                    ShopConfig config = ((ShopConfig)progress.ControllerModel);
                    config.VariantType = ShopVariantType.ProductAsVariant;
                    config.Save();

                }
                catch (Exception ex)
                {
                    progress.LogError(ex, writeLine: true);
                    transaction.Rollback();
                }
            }
            // Called after both success and rollback, so the progress view always ends.
            progress.Finish();
        }
        #endregion

        /// <summary>
        /// Deletes the variant together with its linked product, if it has one. An unknown UUID
        /// does nothing.
        /// </summary>
        [HttpPost]
        public ActionResult RemoveVariant(string variantUUID, string repositoryName)
        {
            var result = new JsonResultData();

            result.RunWithTry((resultData) =>
            {
                var repository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(repositoryName, false);

                var variant = RepositoryHelper.GetObject<ProductVariant>(repository, variantUUID);
                if (variant != null)
                {
                    if (variant.VariantProduct != null)
                        variant.VariantProduct.Delete();
                    variant.Delete();
                }
            });

           return Json(result);
        }

        /// <summary>
        /// With an existing variant, its clone keeps all its values. Otherwise a new variant titled
        /// "&lt;product title&gt; kopie" is built in the product's variants folder. In both cases
        /// the related product is cloned and linked to the new variant, and the refreshed variant
        /// list for productUUID is returned.
        /// </summary>
        [HttpPost]
        public ActionResult CloneVariant(string variantUUID,string productUUID, string repositoryName)
        {
            var result = new JsonResultData();

            result.RunWithTry((resultData) =>
            {
                var repository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(repositoryName, false);

                Product product;
                ProductVariant newVariant;

                var variant = RepositoryHelper.GetObject<ProductVariant>(repository, variantUUID);
                if(variant != null)
                {
                    newVariant = variant.Clone<ProductVariant>();
                    product = variant.VariantProduct;
                }
                else
                {
                    product = RepositoryHelper.GetObject<Product>(repository, productUUID);
                    newVariant = new ProductVariant(product.VariantsFolder);
                    newVariant.Title = product.Title + " kopie";
                    newVariant.ProductUUID = product.UUID;
                }
             

                if (product != null)
                {
                    var clone = ServiceFactory.ShopService.CloneProduct(product);
                    clone.Save();

                    newVariant.VariantProductUUID = clone.UUID;
                }
                newVariant.Save();

                resultData.Model = ServiceFactory.ShopService.GetVariantsListViewModel(productUUID, repositoryName);
            });

            return Json(result);
        }

        #region Countings WithoutVat
        /// <summary>
        /// A rate above 1 is read as a percentage: 21 becomes 0.21, and 121 / 1.21 gives 100. With
        /// the default precision the "F2" format turns this into "100.00".
        /// </summary>
        [HttpPost]
        public ActionResult CountPriceWithoutVat(double vatRate, double priceWithTax, int textPrecission = 2)
        {
            JsonResultData data = new JsonResultData();
            data.RunWithTry((resultData) =>
            {
                if (vatRate > 1)
                    vatRate = vatRate / 100;


                var priceWithNoTax = priceWithTax / (1 + vatRate);

                string textformat = "F" + textPrecission;

                data.Model = new
                {
                    vatRate = vatRate,
                    priceWithNoTax = priceWithNoTax,
                    priceWithTax = priceWithTax,
                    vatRate_Text = vatRate.ToString(textformat),
                    priceWithoutTaxText = priceWithNoTax.ToString(textformat),
                    priceWithTaxText = priceWithTax.ToString(textformat)
                };
            });

            return Json(data);
        }
        /// <summary>
        /// Mirrors CountPriceWithoutVat with the same rate rule: 100 at rate 21 becomes 100 * 1.21
        /// = 121.
        /// </summary>
        [HttpPost]
        public ActionResult CountPriceWithVat(double vatRate, double priceWithoutVat, int textPrecission = 2)
        {
            JsonResultData data = new JsonResultData();
            data.RunWithTry((resultData) =>
            {
                if (vatRate > 1)
                    vatRate = vatRate / 100;

                var priceWithTax = priceWithoutVat * (1 + vatRate);

                string textformat = "F" + textPrecission;

                data.Model = new
                {
                    vatRate = vatRate,
                    priceWithNoTax = priceWithoutVat,
                    priceWithTax = priceWithTax,
                    vatRate_Text = vatRate.ToString(textformat),
                    priceWithoutTaxText = priceWithoutVat.ToString(textformat),
                    priceWithTaxText = priceWithTax.ToString(textformat)
                };
            });

            return Json(data);
        }


        #endregion


        /// <summary>
        /// Builds an XML feed from one folder's products, optionally narrowed to published items, a
        /// single Field=Value filter and the first top items. With saveFile set, the rendered view
        /// is returned as a file instead of being shown.
        /// </summary>
        public ActionResult XmlProducstFeed(string siteName, string folderName, string viewName, string filter = "", string saveFile = "",bool publishedOnly = true, int? top = null)
        {
            var site = new Site(siteName).AsActual();
            if (site == null)
                return HttpNotFound();
            // The current site and repository are set only when they are empty, so a value already
            // present for the request is kept.
            if (site != null && Site.Current == null)
                Site.Current = site;
            var repository = site.GetRepository();
            if (repository != null && Repository.Current == null)
                Repository.Current = repository;

            var folder = new TextFolder(repository, folderName).AsActual();
            var query = folder.CreateQuery();
            if (publishedOnly)
                query = query.WhereEquals("Published", true);
            if (!string.IsNullOrEmpty(filter))
            {
                // the filter is Field=Value: the value is compared as a parameter
                var condition = filter.Split(new[] { '=' }, 2).Select(it => it.Trim()).ToArray();
                // The value is split on the first '=' only, so "Color=Red=Dark" compares Color
                // with "Red=Dark". A field name made of anything other than word characters
                // returns 400.
                if (condition.Length < 2 || !System.Text.RegularExpressions.Regex.IsMatch(condition[0], @"^\w+$"))
                    return new HttpStatusCodeResult(400, "Filter is not Field=Value.");
                query = query.WhereEquals(condition[0], condition[1]);
            }
            if (top != null)
                query = query.Take(top.Value);

            var model = new XmlProductsFeedModel
            {
                Products = query.CastTo<Product>(),
                Filter = filter,
                RepositoryName = repository.Name,
                FolderName = folderName,
                ViewName = viewName,
                SiteName = siteName
            };

            Response.ContentType = "text/xml";

            if (!string.IsNullOrEmpty(saveFile))
                return new SaveAsFileResult(this, saveFile, GetViewPath(site, viewName), model);
            return View(GetViewPath(site, viewName), model);
        }

        /// <summary>
        /// Waits synchronously for the same payment call that PaymentActionAsync awaits.
        /// </summary>
        public ActionResult PaymentAction(string key, string actionKey)
        {
            return ServiceFactory.PaymentServiceManager.CallAction(ControllerContext, key, actionKey).Result;
        }
        public async Task<ActionResult> PaymentActionAsync(string key, string actionKey)
        {
            return await ServiceFactory.PaymentServiceManager.CallAction(ControllerContext, key, actionKey);
        }

        /// <summary>
        /// Creates the order with the named payment service and returns the URL to send the client
        /// to. Any exception from loading the order or creating the payment is added to the result
        /// instead of being thrown.
        /// </summary>
        public async Task<ActionResult> GetPaymentRedirectAsync(string orderUUID, string serviceName, string repositoryName = "base")
        {
            var data = new JsonResultData(this.ModelState);
            try
            {
                var order = RepositoryHelper.GetObject<Order>(new Repository(repositoryName).AsActual(), orderUUID);

                var service = ServiceFactory.PaymentServiceManager.GetService(serviceName, true) as IAsyncPaymentService;


                data.RedirectUrl = await service.NewOrderAsync(order);

                data.Success = true;
            }
            catch (Exception ex)
            {
                data.AddException(ex);
            }

            return this.Json(data);
        }

        #region Options
        /// <summary>
        /// The result model is whatever the shop service returns after switching the site's
        /// front-end currency.
        /// </summary>
        [HttpPost]
        public ActionResult SetCurrency(string siteName, string currencyKey)
        {
            var data = new JsonResultData();
            data.RunWithTry((resultData) =>
            {
                data.Model = ServiceFactory.ShopService.SetFrontCurrency(siteName, currencyKey);
            });
            return Json(data);
        }
        #endregion

    }
}
