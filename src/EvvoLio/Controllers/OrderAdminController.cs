/*
 * Admin MVC controller for shop orders: it lists orders in a grid, edits saved orders (state,
 * items, fields, attached files, message templates) and builds new orders by hand through an order
 * model kept by the order service. Almost every POST action does its work inside
 * JsonResultData.RunWithTry and returns that object as JSON, with ReloadPage or RedirectUrl
 * telling the client what to do next. Saved orders are found by querying orderService.GetOrders
 * for the current site and module key and filtering on UUID. A new order is built in this
 * sequence: the CreateNewOrder GET with newOrder=true stores a fresh model, the Ajax and
 * AddToNewOrder actions change its basket, and the CreateNewOrder POST saves it and clears the
 * session entries. The new-order path always uses the "base" site and the "eshop" module.
 */
using EvvoLio.Cms.Config;
using EvvoLio.Models;
using EvvoLio.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Kooboo.CMS.Common.Persistence.Non_Relational;
using EvvoLio.Models.Contents;
using System.IO;
using Kooboo.CMS.Content.Models;
using Elvavex.Helpers;
using Kooboo.CMS.Content.Query;
using Elvavex.SystemOverride;
using Elvavex.Services;
using Kooboo.CMS.Form;
using Kooboo.CMS.Sites.Models;
using Kooboo.CMS.Content.Query.Expressions;
using Elvavex.Models;
using Kooboo.CMS.Web.Areas.Contents.Models;
using Kooboo.Web.Mvc;

namespace EvvoLio.Controllers
{
	public class OrderAdminController : Elvavex.Controllers.ElvavexControllerBase
	{
		/// <summary>
		/// Set only by the constructor, from the injected service; every action goes through it.
		/// </summary>
		private OrderService orderService;
		private ShopService shopService;
		#region List and Create/Edit
		public OrderAdminController(OrderService orderService)
		{
			this.orderService = orderService;
		}

		public ActionResult OrdersWidget(string moduleKey, string search, OrderFilterModel ordersModel, int page = 1, int pageSize = 10, string sortField = "UtcCreationDate", string sortDir = "desc")
		{
			// GridHelper builds paged, sorted OrderListModel rows from the OrderConfig of the
			// module; by default the newest orders come first, by UtcCreationDate.
			var gridData = Elvavex.Helpers.GridHelper.PrepareGridData<OrderListModel, OrderConfig>(this, moduleKey, search, page, pageSize, sortField, sortDir);

            return View(gridData);

        }

		[HttpPost]
		public ActionResult PrintOrders(string[] docs)
		{
			var resultData = new JsonResultData(ModelState);
			resultData.RunWithTry((resultData) =>
			{
				// The selected UUIDs are joined into one ";"-separated string for the "Order"
				// report, e.g. ["a","b"] becomes "a;b"; the client then goes to the returned URL.
				resultData.RedirectUrl = Elvavex.Services.ServiceFactory.ReportManager.GetReportUrl(this.Site, "Order", docs.Join(";"), "");
			});

			return Json(resultData);
		}

		[HttpPost]
		public ActionResult ChangeOrderState(string siteName, string moduleKey, string orderStateUUID, string orderUUID, bool sendMails = true, string controlCode = "", string @return = "")
		{
			var resultData = new JsonResultData(ModelState);
			resultData.RunWithTry((resultData) =>
			{
				// FirstOrDefault returns null for an unknown UUID, and that value goes to
				// ChangeOrderState as it is; sendMails decides whether mails go out with the
				// change.
				var item = this.orderService.GetOrders(this.Site, moduleKey).WhereEquals("UUID", orderUUID).CastTo<Order>().FirstOrDefault();
				var result = orderService.ChangeOrderState(item, orderStateUUID, sendMails);
				resultData.Model = result;
				resultData.ReloadPage = true;
			});

			return Json(resultData);
		}

		public ActionResult QuickFind(string term, string repositoryName)
		{

			// Repository.Current is set before the lookup, so any code that reads the current
			// repository sees the one named in the request.
			Repository.Current = new Repository(repositoryName).AsActual();
			var repository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(repositoryName, false);

			// At most 50 matches are returned, and GET is allowed because the client calls this as
			// an autocomplete source.
			var list = orderService.QuickFindTerm(repository, term, 50);

			return Json(list, JsonRequestBehavior.AllowGet);
		}
		[HttpPost]
		public ActionResult AddProductToOrder(string orderUUID, string moduleKey, string productUUID, string variantUUID, double count, string itemText, string itemCode,double? priceWithVat,double? vatRate,bool? change)
		{
			// Add product to order

			var resultData = new JsonResultData(ModelState);


			resultData.RunWithTry((resultData) =>
			{
				// At least a product UUID or an item text must be given; when both are missing the
				// item could not be built.
				if (productUUID == null && string.IsNullOrEmpty(itemText)) throw new ArgumentNullException("productUUID");

				var order = this.orderService.GetOrders(this.Site, moduleKey).WhereEquals("UUID", orderUUID).CastTo<Order>().FirstOrDefault();
				OrderItem orderItem = null;
				// pokud je textová položka
				if (!string.IsNullOrEmpty(itemText))
				{
					// A text item wins over a product. The total is count times the unit price
					// with VAT, and the rate comes in percent: count 2, priceWithVat 150, vatRate
					// null gives total 300 and rate 0.21.
					orderItem = orderService.AddTextItem(order, itemText, itemCode, count, count * (priceWithVat ?? 0), (vatRate ?? 21)/100, count);
				}
				else
				orderItem = this.orderService.AddProduct(order, productUUID, variantUUID, count);
				// Both service methods return an unsaved item, so it is saved here.
				orderItem.Save();
				resultData.ReloadPage = true;
			});

			return Json(resultData);

		}
		[HttpPost]
		public ActionResult RemoveItemFromOrder(string orderUUID, string moduleKey, string itemUUID)
		{
			// remove product from order

			var resultData = new JsonResultData(ModelState);

			
			resultData.RunWithTry((resultData) =>
			{
				if (itemUUID == null) throw new ArgumentNullException("itemUUID");

				var order = this.orderService.GetOrders(this.Site, moduleKey).WhereEquals("UUID", orderUUID).CastTo<Order>().FirstOrDefault();
				var repositoryOrder = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(order.RepositoryName, false);
			// The item is read before removal so its Title is still available for the message
			// after RemoveItem.
			var orderItem = RepositoryHelper.GetObject<OrderItem>(repositoryOrder, itemUUID);
			this.orderService.RemoveItem(order, itemUUID);
				resultData.AddMessage($"Produkt {orderItem.Title} byl odebrán.");
				resultData.ReloadPage = true;
			});
			return Json(resultData);
		}
		[HttpPost]
		public ActionResult UpdateItemInOrder(string orderUUID, string moduleKey, string itemUUID, double count, double priceWithVat)
		{
			var resultData = new JsonResultData(ModelState);
			resultData.RunWithTry((resultData) =>
				orderService.UpdateItem(this.orderService.GetOrders(this.Site, moduleKey).WhereEquals("UUID", orderUUID).CastTo<Order>().First(), itemUUID, count, priceWithVat));
			return Json(resultData);
		}
		[HttpPost]
		public ActionResult ReturnItemFromOrderToStore(string orderUUID, string moduleKey, string itemUUID)
		{
			var resultData = new JsonResultData(ModelState);
			resultData.RunWithTry((resultData) =>
				orderService.ReturnItemToStore(this.orderService.GetOrders(this.Site, moduleKey).WhereEquals("UUID", orderUUID).CastTo<Order>().First(), itemUUID));
			return Json(resultData);
		}
		[HttpPost]
		public ActionResult EditOrderField(string orderUUID, string moduleKey, string field, string value)
		{
			var resultData = new JsonResultData(ModelState);
			resultData.RunWithTry((resultData) =>
			{
				var order = this.orderService.GetOrders(this.Site, moduleKey).WhereEquals("UUID", orderUUID).CastTo<Order>().First();
				// Any field name from the request is written as a string value and the whole order
				// is saved at once.
				order.SetValue(field, value);
				order.Save();
			});
			return Json(resultData);
		}
		// message templates: Message items (Title, Content) in the orders' folder "MessageTemplates"
		private TextFolder messageTemplates(string moduleKey)
		{
			var config = EvvoLio.Services.ServiceFactory.ShopService.GetConfig(this.Site, moduleKey);
			var repository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(config.Repository, false);
			// The folder is created with the "Message" schema if it is missing, so GetFolder on
			// the next line always finds it.
			RepositoryHelper.CheckFolder(repository, orderService.GetFolderName(config, "MessageTemplates"), "Message");
			return orderService.GetFolder(config, "MessageTemplates");
		}
		public ActionResult GetMessageTemplates(string moduleKey)
		{
			var resultData = new JsonResultData(ModelState);
			resultData.RunWithTry((resultData) =>
				resultData.Model = messageTemplates(moduleKey).CreateQuery().ToList().Select(it => new { Title = it.GetValue<string>("Title", null), Content = it.GetValue<string>("Content", null) }).OrderBy(it => it.Title).ToList());
			return Json(resultData, JsonRequestBehavior.AllowGet);
		}
		[HttpPost]
		public ActionResult SaveMessageTemplate(string moduleKey, string title, string content)
		{
			var resultData = new JsonResultData(ModelState);
			resultData.RunWithTry((resultData) =>
			{
				var folder = messageTemplates(moduleKey);
				// Titles act as keys: the first template whose Title equals the given one
				// (ordinal, case-sensitive) is overwritten, otherwise a new Message is created in
				// the templates folder.
				var template = folder.CreateQuery().ToList().Where(it => it.GetValue<string>("Title", null) == title).Select(it => it.CastTo<Elvavex.Models.Contents.Message>()).FirstOrDefault() ?? new Elvavex.Models.Contents.Message { FolderName = folder.FullName };
				template.SetValue("Title", title);
				template.SetValue("Content", content);
				template.Save(folder.Repository);
				resultData.Model = $"Šablona {title} uložena.";
			});
			return Json(resultData);
		}
		[HttpPost]
		public ActionResult Edit(string moduleKey, string UUID, string @return)
		{
			var resultData = new JsonResultData(ModelState);


			resultData.RunWithTry((resultData) =>
			{
				var item = orderService.GetOrders(this.Site, moduleKey).WhereEquals("UUID", UUID).CastTo<Order>().FirstOrDefault();
				// Posted form values are bound onto the order, but OrderState is excluded, so a
				// form save cannot change the state.
				UpdateModel(item, prefix: null, includeProperties: null, excludeProperties: new[] { "OrderState" });
				// update dummny value
				if(!item.DeliveryAddress.IsEmpty && item.DeliveryAddress.IsDummy)
				{
					// A non-empty delivery address marked as dummy gets the FolderName of the main
					// address before the order is saved.
					item.DeliveryAddress.SetValue("FolderName", item.Address.FolderName);
				}
				// Add files to order
				var files = new List<HttpPostedFileBase>();
				// Only uploads with content are kept; empty file inputs in the form are skipped.
				for (int i = 0; i < Request.Files.Count; i++)
				{
					HttpPostedFileBase file = Request.Files[i];
					if (file != null && file.ContentLength > 0)
						files.Add(file);
				}
				if (files.Any())
				{

					// Documents is touched only when at least one file arrived. It is first set
					// with empty values, then each file is added under its base name, e.g.
					// "C:\docs\a.pdf" becomes "a.pdf".
					item.SetFile("Documents", "", "");
					foreach (var file in files)
					{
						item.SetFile("Documents", file.InputStream, Path.GetFileName(file.FileName));
					}

				}


				item.Save();
				resultData.AddMessage("Objednávka uložena.");
			});
			return Json(resultData);
		}
		[HttpPost]
		public ActionResult ChangeMultiOrderState(string siteName, string moduleKey, string orderState, string[] docs)
		{
			var resultData = new JsonResultData(ModelState);
			resultData.RunWithTry((resultData) =>
			{
				// The site comes from the request, but the config is always that of the "eshop"
				// module, and the orders are read from its root folder.
				var site = new Site(siteName).AsActual();

				var config = EvvoLio.Services.ServiceFactory.ShopService.GetConfig(site, "eshop");

				var folder = orderService.GetFolder(config, "");

				foreach (var doc in docs)
				{

					var order = folder.CreateQuery().WhereEquals("UUID", doc).FirstOrDefault().CastTo<Order>();
					// Each selected order gets the same state, with mails sent every time.
					orderService.ChangeOrderState(order, orderState, true);

				}
				resultData.ReloadPage = true;
			});
			return Json(resultData);
		}

		private IOrderModel createOrderModel()
		{
			// vytvoří model objednávky
			return this.orderService.CreateOrderModel("base", "eshop", 0);
		}
		public ActionResult CreateNewOrder(string siteName, bool newOrder = false)
		{
			// vytvoří/načte model objednávky pro administrátora a přesměruje se zpět s id modelu (jen pokud má být nová), jinak zobrazí view
			var site = new Site(siteName).AsActual();
			var repository = new Repository(site.Repository).AsActual();
			IOrderModel orderModel;
			// kontrola jestli se jedná o novou objednávku
			if (newOrder)
			{
				// A new order starts with an empty basket, and delivery and payment id 0 mean
				// nothing is chosen yet; the POST rejects 0.
				Services.ServiceFactory.BasketService.ClearBasket("eshop");
				orderModel = createOrderModel();
				orderModel.CurrentDeliveryId = 0;
				orderModel.CurrentPaymentId = 0;
				orderService.StoreOrderModel(orderModel);
				// Redirecting with newOrder=false means reloading the page shows the stored model
				// instead of resetting it again.
				return RedirectToAction("CreateNewOrder", ControllerContext.RequestContext.AllRouteValues().Merge("newOrder", false).Merge("siteName", siteName));

			}
			else
			{
				orderModel = getOrderModel();

				//pokud již existuje uložená objednávka tak se vytvoří model nový

				if (orderModel.Order != null && !string.IsNullOrEmpty(orderModel.Order.UUID))
				{
					// A stored model whose order UUID already exists in "base" has been saved
					// before, so a fresh model replaces it and is not edited twice.
					var currentOrder = Elvavex.Helpers.RepositoryHelper.GetObject<Order>(Elvavex.Services.ServiceFactory.DataRepository.GetRepository("base", false), orderModel.Order.UUID);
					if (currentOrder != null)
					{
						orderModel = createOrderModel();
						orderService.StoreOrderModel(orderModel);
					}
				}
				ViewData["Payments"] = orderModel.Payments.Select(it => new System.Web.Mvc.SelectListItem { Value = it.Id.ToString(), Text = it.Title });
				ViewData["Deliveries"] = orderModel.Deliveries.Select(it => new System.Web.Mvc.SelectListItem { Value = it.Id.ToString(), Text = it.Title });
				Schema scheme = RepositoryHelper.CheckSchema(repository, "Address").AsActual();
				var column = scheme.Columns.FirstOrDefault(it => it.Name == "Country");
				// When the Address schema has no Country choices, two fixed countries are offered
				// instead.
				if (column == null || column.SelectionItems == null || !column.SelectionItems.Any())
					ViewData["Countries"] = new Kooboo.CMS.Form.SelectListItem[2] { new Kooboo.CMS.Form.SelectListItem { Text = "Česká republika", Value = "Česká republika" }, new Kooboo.CMS.Form.SelectListItem { Text = "Slovenská republika", Value = "Slovenská republika" } };
				else
					ViewData["Countries"] = column.SelectionItems;

				return View(orderModel);
			}

		}

		[HttpPost]
		public ActionResult CreateNewOrder()
		{
			var resultData = new JsonResultData(ModelState);


			resultData.RunWithTry((resultData) =>
			{


				var orderModel = getOrderModel();
				// TryUpdateModel binds the form onto the stored model without throwing on binding
				// errors.
				TryUpdateModel(orderModel);
				if (string.IsNullOrEmpty(orderModel.Order.UserId))
				{
					// An order without a user is assigned to the signed-in admin.
					orderModel.Order.UserId = Elvavex.Services.ServiceFactory.AuthHelper.userName;
				}
				
				orderModel.UpdateStoreAmount = true;
				orderModel.Order.SetValue("Repository", "base");
				Repository.Current = new Repository("base").AsActual();
				// Delivery and payment are checked after binding, because the form is what sets
				// them.
				if (orderModel.CurrentDeliveryId == 0) throw new Exception("Vyplňte dopravu!");
				if (orderModel.CurrentPaymentId == 0) throw new Exception("Vyberte platbu!");
			orderService.SaveNewOrder(orderModel);

				// Both session entries that can hold the model are cleared, so the next
				// CreateNewOrder starts from a new model.
				SessionHelper.SetValue<IOrderModel>(System.Web.HttpContext.Current.Session, "order_{0}_{1}".FormatWith(orderModel.SiteName, orderModel.ModuleKey.FormatAsClassname()), null);
				SessionHelper.SetValue<IOrderModel>(System.Web.HttpContext.Current.Session, "order_base_{0}".FormatWith(orderModel.ModuleKey.FormatAsClassname()), null);

				// After saving, the admin goes to the order list of the "eshop" module.
				resultData.RedirectUrl = "/EvvoLioModule/shopadmin/orders?ModuleKey=eshop&SiteName=base";


			});
			return Json(resultData);
		}

		private IOrderModel getOrderModel()
		{
			// All new-order actions use this call, so they read and change the same stored model.
			return orderService.GetOrderModel<IOrderModel>("base", "eshop", true);
		}
		[HttpPost]
		public ActionResult AjaxSaveOrder()
		{
			var resultData = new JsonResultData(ModelState);
			resultData.RunWithTry((resultData) =>
			{
				// As dynamic, UpdateModel binds to the runtime type of the model rather than to
				// the IOrderModel interface.
				dynamic orderModel = getOrderModel();
				UpdateModel(orderModel);
			});
			return Json(resultData);
		}

		[HttpPost]
		public ActionResult AjaxRemoveOrderItem(string UUID)
		{
			var resultData = new JsonResultData(ModelState);
			resultData.RunWithTry((resultData) =>
			{

				var orderModel = getOrderModel();
				// Guid.Parse throws on a malformed UUID, so the action fails inside RunWithTry.
				Services.ServiceFactory.BasketService.RemoveItem(orderModel.Basket, Guid.Parse(UUID));
			});
			return Json(resultData);
		}

		[HttpPost]
		public ActionResult AjaxSaveOrderItem(string UUID, double Amount, string Variant)
		{
			var resultData = new JsonResultData(ModelState);
			resultData.RunWithTry((resultData) =>
			{
				var orderModel = getOrderModel();
				Services.ServiceFactory.BasketService.ChangeItem(orderModel.Basket, Guid.Parse(UUID), Amount, Variant);
			
			});
			return Json(resultData);
		}

		[HttpPost]
		public ActionResult AddToNewOrder(string folderName, string productUUID, string variantUUID)
		{
			var resultData = new JsonResultData(ModelState);
			resultData.RunWithTry((resultData) =>
			{

				var orderModel = getOrderModel();
				// v urlce je uuid produktu, který chci přidat do košíku

				if (!string.IsNullOrEmpty(productUUID))
				{
					// The product is added with quantity 1, and an empty string when no variant is
					// given.
					if (!string.IsNullOrEmpty(variantUUID))
						Services.ServiceFactory.BasketService.AddToBasket(orderModel.Basket, productUUID, 1, variantUUID, "");
					else
						Services.ServiceFactory.BasketService.AddToBasket(orderModel.Basket, productUUID, 1, "", "");
				}

				// The basket is stored first and then the model that holds it, so later requests
				// see the added item.
				Services.ServiceFactory.BasketService.StoreBasket(orderModel.Basket);
				orderService.StoreOrderModel(orderModel);
				resultData.ReloadPage = true;
			});
			return Json(resultData);
		}


		#endregion
	}
}
