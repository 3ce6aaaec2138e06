using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Elvavex.Helpers;
using Elvavex.Models.Contents;
using EvvoLio.Cms.Config;
using EvvoLio.Models;
using EvvoLio.Models.Contents;
using Kooboo.CMS.Common.Runtime;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Sites.Models;

namespace EvvoLio.Services
{
    /// <summary>
    /// Order tasks: the checkout model of the session, saving new orders, and order administration.
    /// Prices are in the shop's base currency; VAT rates are fractions.
    /// </summary>
    [Dependency(typeof(OrderService), ComponentLifeStyle.Singleton, Order = 1)]
    public class OrderService
    {
        static string sessionKey(string siteName, string moduleKey)
        {
            return "order_{0}_{1}".FormatWith(siteName, moduleKey.FormatAsClassname());
        }

        /// <summary>The checkout model of the session; when there is none, a new one, kept in the session when createNewIfNotExist.</summary>
        public virtual T GetOrderModel<T>(string siteName, string moduleKey, bool createNewIfNotExist) where T : class, IOrderModel
        {
            var model = Session.GetItem<T>(sessionKey(siteName, moduleKey));
            if (model == null)
            {
                model = (T)CreateOrderModel(siteName, moduleKey, 1);
                if (createNewIfNotExist) StoreOrderModel(model);
            }
            return model;
        }

        public virtual IOrderModel CreateOrderModel(string siteName, string moduleKey, int currentPage)
        {
            return EngineContext.Current.ContainerManager.Resolve<IOrderModel>("OrderModel",
                new Kooboo.CMS.Common.Runtime.Parameter("siteName", siteName), new Kooboo.CMS.Common.Runtime.Parameter("moduleKey", moduleKey), new Kooboo.CMS.Common.Runtime.Parameter("currentPage", currentPage));
        }

        public virtual void StoreOrderModel(IOrderModel model)
        {
            HttpContext.Current.Session.SetValue(sessionKey(model.SiteName, model.ModuleKey), model);
        }

        protected virtual ShopConfig.DeliveryDefinition getDelivery(IOrderModel model, int deliveryId)
        {
            return ServiceFactory.ShopService.GetSiteService(model.SiteName).GetDeliveries().FirstOrDefault(it => it.Allowed && it.Id == deliveryId);
        }

        protected virtual IEnumerable<ShopConfig.DeliveryPayment> getPayments(ShopConfig.DeliveryDefinition delivery)
        {
            if (delivery == null) return new ShopConfig.DeliveryPayment[0];
            return delivery.Payments.Values.Where(it => it.Payment.Allowed).OrderBy(it => it.Payment.Order);
        }

        /// <summary>
        /// The delivery part and the payment part of a delivery with a payment for a basket total:
        /// the price tier for the total (else the pair's price) is split by the delivery's base
        /// price; from the free-delivery limit on, the delivery part is 0.
        /// </summary>
        protected virtual Tuple<decimal, decimal> getPrices(ShopConfig.DeliveryDefinition delivery, ShopConfig.DeliveryPayment payment, double basketTotal)
        {
            var tier = payment.Prices.FirstOrDefault(it => it.TotalPriceFrom <= basketTotal && basketTotal < it.TotalPriceTo);
            var total = tier != null ? tier.Price : payment.DeliveryPrice + payment.PaymentPrice;
            var deliveryPart = delivery.BasePrice > 0 ? Math.Min(delivery.BasePrice, total) : 0;
            var paymentPart = total - deliveryPart;
            if (delivery.ZeroPriceLimit > 0 && basketTotal >= delivery.ZeroPriceLimit) deliveryPart = 0;
            return Tuple.Create((decimal)deliveryPart, (decimal)paymentPart);
        }

        /// <summary>The site's allowed deliveries, and the payments of the current delivery, with their prices.</summary>
        public virtual void UpdateModelDeliveries(IOrderModel model)
        {
            var total = model.Basket == null ? 0 : model.Basket.PriceWithVat;
            model.Deliveries = ServiceFactory.ShopService.GetSiteService(model.SiteName).GetDeliveries().Where(it => it.Allowed).OrderBy(it => it.Order)
                .Select(it => new OrderDelivery
                {
                    Id = it.Id,
                    Title = it.Title,
                    Description = it.Description,
                    Price = it.ZeroPriceLimit > 0 && total >= it.ZeroPriceLimit ? 0 : it.BasePrice
                }).ToList();
            var delivery = getDelivery(model, model.CurrentDeliveryId);
            model.Payments = getPayments(delivery).Select(it => new OrderDelivery
            {
                Id = it.Payment.Id,
                Title = it.Payment.Title,
                Description = it.Payment.Description,
                Price = (double)getPrices(delivery, it, total).Item2
            }).ToList();
        }

        /// <summary>
        /// Chooses the delivery; a payment the delivery does not take gives way to its default
        /// payment, else to its first one.
        /// </summary>
        public virtual void SetOrderDelivery(IOrderModel model, int deliveryId)
        {
            model.CurrentDeliveryId = deliveryId;
            UpdateModelDeliveries(model);
            if (!model.Payments.Any(it => it.Id == model.CurrentPaymentId))
            {
                var delivery = getDelivery(model, deliveryId);
                model.CurrentPaymentId = delivery != null && model.Payments.Any(it => it.Id == delivery.DefaultPayment)
                    ? delivery.DefaultPayment : model.Payments.Select(it => it.Id).FirstOrDefault();
            }
            if (model.Order != null)
            {
                model.Order.DeliveryId = model.CurrentDeliveryId;
                model.Order.PaymentId = model.CurrentPaymentId;
            }
        }

        /// <summary>Chooses the payment, when the current delivery takes it.</summary>
        public virtual void SetOrderPayment(IOrderModel model, int paymentId)
        {
            if (!model.Payments.Any(it => it.Id == paymentId)) return;
            model.CurrentPaymentId = paymentId;
            if (model.Order != null) model.Order.PaymentId = paymentId;
        }

        /// <summary>Delivery and payment together, for the current basket; 0 without a valid pair.</summary>
        public virtual decimal GetDeliveryPrice(IOrderModel model)
        {
            var prices = getCurrentPrices(model);
            return prices == null ? 0 : prices.Item1 + prices.Item2;
        }

        protected virtual Tuple<decimal, decimal> getCurrentPrices(IOrderModel model)
        {
            var delivery = getDelivery(model, model.CurrentDeliveryId);
            ShopConfig.DeliveryPayment payment = null;
            if (delivery == null || !delivery.Payments.TryGetValue(model.CurrentPaymentId.ToString(), out payment) || !payment.Payment.Allowed) return null;
            return getPrices(delivery, payment, model.Basket.PriceWithVat);
        }

        /// <summary>Writes the basket's, the delivery's and the payment's prices into the order.</summary>
        public virtual void UpdateOrderPrices(IOrderModel model)
        {
            var order = model.Order;
            var basket = model.Basket;
            UpdateModelDeliveries(model);
            var prices = getCurrentPrices(model) ?? Tuple.Create(0M, 0M);
            order.DeliveryId = model.CurrentDeliveryId;
            order.PaymentId = model.CurrentPaymentId;
            order.Price = (decimal)basket.Price;
            order.PriceWithVat = (decimal)basket.PriceWithVat;
            order.DeliveryPrice = prices.Item1;
            order.PaymentPrice = prices.Item2;
            order.PriceTotal = order.PriceWithVat + prices.Item1 + prices.Item2;
            order.Currency = ServiceFactory.ShopService.GetFrontCurrency(model.SiteName).Currency;
            order.OrderSite = model.SiteName;
            order.ConfigUUID = ServiceFactory.ShopService.GetConfig(new Site(model.SiteName).AsActual(), model.ModuleKey).Name;
        }

        /// <summary>A checkout with an empty basket goes back to the basket.</summary>
        public virtual bool AllowEmptyBasket
        {
            get { return false; }
        }

        public virtual string GetBasketUrl(ControllerContext controllerContext, object routeValues)
        {
            var values = new RouteValueDictionary(routeValues);
            values["area"] = ModuleAreaRegistration.ModuleName;
            return new UrlHelper(controllerContext.RequestContext).Action("Index", "Basket", values);
        }

        /// <summary>The orders' folder of the shop config ("Orders~eshop"), or its sub-folder.</summary>
        public virtual string GetFolderName(ShopConfig config, string sub)
        {
            var folder = "Orders~" + config.ModuleKey;
            return string.IsNullOrEmpty(sub) ? folder : folder + "~" + sub;
        }

        /// <summary>
        /// The order's number: the prefix (a format of the date), the order's sequence within the
        /// prefix padded to the configured length, and the suffix.
        /// </summary>
        protected virtual string nextNumber(ShopConfig config, Repository repository, DateTime date)
        {
            var prefix = string.Format(config.OrderNumberPrefix ?? "", date);
            var suffix = config.OrderNumberSuffix ?? "";
            var last = repository.GetQueryForSchema("Order").ToList()
                .Select(it => it.GetValue<string>("Number", null) ?? "")
                .Where(it => it.StartsWith(prefix) && it.EndsWith(suffix) && it.Length > prefix.Length + suffix.Length)
                .Select(it => it.Substring(prefix.Length, it.Length - prefix.Length - suffix.Length).ChangeTypeWithoutError(0))
                .DefaultIfEmpty(0).Max();
            return prefix + (last + 1).ToString().PadLeft(config.OrderNumberLength, '0') + suffix;
        }

        /// <summary>
        /// Takes the order's items from the stock, as the config's OrderStoreAction says; what an
        /// order takes from the stock stays blocked by its item (BlockedAmount, which grows by it).
        /// </summary>
        protected virtual void updateStore(ShopConfig config, Repository repository, IEnumerable<OrderItem> items)
        {
            if (config.OrderStoreAction == OrderStoreActionType.None) return;
            foreach (var item in items)
            {
                var target = stockOf(repository, item);
                if (target == null) continue;
                var stock = target.GetValue<decimal?>("Amount", null) ?? 0;
                var amount = stock - (item.Amount ?? 0);
                if (config.OrderStoreAction == OrderStoreActionType.DecreaseStore && amount < 0) amount = 0;
                item.BlockedAmount = (item.BlockedAmount ?? 0) + Math.Max(stock - amount, 0);
                target.SetValue("Amount", amount);
                target.Save();
            }
        }

        /// <summary>What holds the stock of an item: its variant, else its product.</summary>
        static ElvavexContentWrapper stockOf(Repository repository, OrderItem item)
        {
            return (ElvavexContentWrapper)repository.GetObject<ProductVariant>(item.ProductVariantUUID) ?? repository.GetObject<Product>(item.ProductUUID);
        }

        /// <summary>Renders the mails of the order state into the site's mail (pickup folder); a failed mail is logged.</summary>
        protected virtual void sendMails(Order order, OrderState state)
        {
            if (state == null || string.IsNullOrEmpty(order.Email)) return;
            foreach (var mail in state.MailConfigs)
            {
                try
                {
                    using (var client = newSmtpClient())
                    using (var message = new MailMessage())
                    {
                        message.To.Add(order.Email);
                        message.Subject = string.Format(mail.Subject ?? "{0} {1}", state.Title, order.Number);
                        message.Body = renderView(mail.MailViewName, order);
                        message.IsBodyHtml = mail.IsHtml;
                        client.Send(message);
                    }
                }
                catch (Exception e)
                {
                    Kooboo.HealthMonitoring.Log.LogException(e);
                }
            }
        }

        /// <summary>An SMTP client as the site's mail settings say (Mono does not apply their delivery method itself).</summary>
        protected virtual SmtpClient newSmtpClient()
        {
            var client = new SmtpClient();
            var settings = (System.Net.Configuration.SmtpSection)System.Configuration.ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            if (settings != null && settings.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
            {
                client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                client.PickupDirectoryLocation = settings.SpecifiedPickupDirectory.PickupDirectoryLocation;
            }
            return client;
        }

        class MailController : Controller
        {
        }

        protected virtual string renderView(string viewName, object model)
        {
            var route = new RouteData();
            route.Values["controller"] = "Order";
            route.DataTokens["area"] = ModuleAreaRegistration.ModuleName;
            var context = new ControllerContext(new HttpContextWrapper(HttpContext.Current), route, new MailController());
            var view = ViewEngines.Engines.FindView(context, viewName, null).View;
            if (view == null) throw new Exception("Šablona '" + viewName + "' nebyla nalezena.");
            // a mail is written in the culture of the site's pages (the application's), whoever sends it
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo(((System.Web.Configuration.GlobalizationSection)System.Web.Configuration.WebConfigurationManager.GetSection("system.web/globalization")).Culture);
            using (var writer = new StringWriter())
            {
                try { view.Render(new ViewContext(context, view, new ViewDataDictionary(model), new TempDataDictionary(), writer), writer); }
                finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
                return writer.ToString();
            }
        }

        /// <summary>
        /// Saves the checkout's order with its items, numbered and in its first state; lowers the
        /// stock, registers the customer when asked, sends the state's mails, clears the basket
        /// and the checkout, and sets the page to go to next.
        /// </summary>
        public virtual void SaveNewOrder(IOrderModel model)
        {
            UpdateOrderPrices(model);
            var basket = model.Basket;
            if (!basket.Items.Any() && !AllowEmptyBasket) throw new Exception("Košík je prázdný.");
            if (model.CurrentDelivery == null || model.CurrentPayment == null) throw new Exception("Vyberte dopravu a platbu.");

            var site = new Site(model.SiteName).AsActual();
            var config = ServiceFactory.ShopService.GetConfig(site, model.ModuleKey);
            var repository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(config.Repository, false);
            var folder = GetFolderName(config, "");
            RepositoryHelper.CheckFolder(repository, folder, "Order");
            RepositoryHelper.CheckFolder(repository, GetFolderName(config, "Items"), "OrderItem");

            var order = model.Order;
            var now = DateTime.Now;
            order.FolderName = folder;
            order.Number = nextNumber(config, repository, now);
            order.Date = now;
            order.OrderState = config.OrderStates.Select(it => it.UUID).FirstOrDefault();
            order.MemberUUID = model.MemberUUID;
            order.RegistrationConfirm = model.RegisterUser;
            if (!model.UseDeliveryAddress) order.DeliveryAddress = new Address();
            order.SetValue("Repository", repository.Name);
            order.Save();

            var items = basket.Items.Select(it => newOrderItem(config, repository, order, it)).ToList();
            if (model.UpdateStoreAmount) updateStore(config, repository, items);
            foreach (var item in items) item.Save();

            if (model.RegisterUser && !string.IsNullOrEmpty(order.Email))
            {
                var membership = site.GetMembership();
                if (Elvavex.Services.ServiceFactory.MembershipUserManager.QueryUserByEmail(membership, order.Email) == null)
                    Elvavex.Services.ServiceFactory.MembershipUserManager.CreateUser(membership, order.Email, order.Email, model.Password);
            }
            sendMails(order, config.GetOrderState(order.OrderState));

            ServiceFactory.BasketService.ClearBasket(model.ModuleKey);
            HttpContext.Current.Session.SetValue<IOrderModel>(sessionKey(model.SiteName, model.ModuleKey), null);
            model.RedirectUrl = (config.AfterSaveOrderUrl ?? "").Replace("{UUID}", order.UUID);
        }

        /// <summary>An order's line for a basket item, unsaved.</summary>
        protected virtual OrderItem newOrderItem(ShopConfig config, Repository repository, Order order, BasketItem basketItem)
        {
            return new OrderItem(GetFolderName(config, "Items"), repository)
            {
                OrderUUID = order.UUID,
                Title = basketItem.Title,
                ProductUUID = basketItem.ProductUUID,
                ProductVariantUUID = string.IsNullOrEmpty(basketItem.VariantUUID) ? null : basketItem.VariantUUID,
                Code = basketItem.ProductVariant != null && !string.IsNullOrEmpty(basketItem.ProductVariant.Code) ? basketItem.ProductVariant.Code : basketItem.Product.Code,
                CodeEan = basketItem.ProductVariant != null && !string.IsNullOrEmpty(basketItem.ProductVariant.CodeEan) ? basketItem.ProductVariant.CodeEan : basketItem.Product.CodeEan,
                Amount = (decimal)basketItem.Count,
                ItemPrice = (decimal)basketItem.ItemPrice,
                ItemPriceWithVat = (decimal)basketItem.ItemPriceWithVat,
                PriceTotal = (decimal)basketItem.PriceWithVat,
                VatRate = (decimal)basketItem.VatRate,
                StoreAmount = basketItem.StoreAmount
            };
        }

        /// <summary>The orders' folder of the shop config, or its sub-folder.</summary>
        public virtual TextFolder GetFolder(ShopConfig config, string sub)
        {
            var repository = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(config.Repository, false);
            return new TextFolder(repository, GetFolderName(config, sub)).AsActual();
        }

        /// <summary>The orders of the site's shop config.</summary>
        public virtual IContentQuery<TextContent> GetOrders(Site site, string moduleKey)
        {
            return GetFolder(ServiceFactory.ShopService.GetConfig(site, moduleKey), "").CreateQuery();
        }

        static ShopConfig configOf(Order order)
        {
            return order.GetConfig() ?? ServiceFactory.ShopService.GetConfig(order.OrderSite ?? Site.Current.FullName);
        }

        /// <summary>
        /// Sets the order's state. A state that returns the store amount gives the items' blocked
        /// amounts back to the stock (once: they are then no longer blocked); with sendMails the
        /// state's mails are sent. Returns the new state.
        /// </summary>
        public virtual object ChangeOrderState(Order order, string orderStateUUID, bool sendMails)
        {
            var state = configOf(order).GetOrderState(orderStateUUID);
            if (state == null) throw new Exception(string.Format("Stav objednávky '{0}' neexistuje.", orderStateUUID));
            order.OrderState = state.UUID;
            order.Save();
            if (state.ReturnStoreAmount) returnToStore(order.GetRepository(), orderItems(order));
            if (sendMails) this.sendMails(order, state);
            return state;
        }

        /// <summary>Gives the items' blocked amounts back to the stock, and unblocks them.</summary>
        protected virtual void returnToStore(Repository repository, IEnumerable<OrderItem> items)
        {
            foreach (var item in items.Where(it => (it.BlockedAmount ?? 0) > 0))
            {
                var target = stockOf(repository, item);
                if (target != null)
                {
                    target.SetValue("Amount", (target.GetValue<decimal?>("Amount", null) ?? 0) + item.BlockedAmount.Value);
                    target.Save();
                }
                item.BlockedAmount = 0;
                item.Save();
            }
        }

        IEnumerable<OrderItem> orderItems(Order order)
        {
            return order.GetRepository().GetQueryForSchema("OrderItem").WhereEquals("OrderUUID", order.UUID).CastTo<OrderItem>().ToList();
        }

        /// <summary>The order's prices from its items (and its delivery and payment); saves the order.</summary>
        protected virtual void updateTotals(Order order, IEnumerable<OrderItem> items)
        {
            order.Price = items.Sum(it => (it.ItemPrice ?? 0) * (it.Amount ?? 0));
            order.PriceWithVat = items.Sum(it => it.PriceTotal ?? 0);
            order.PriceTotal = order.PriceWithVat + (order.DeliveryPrice ?? 0) + (order.PaymentPrice ?? 0);
            order.Save();
        }

        /// <summary>Products and variants whose title or code contains the term, for adding to an order.</summary>
        public virtual IEnumerable<QuickFindResult> QuickFindTerm(Repository repository, string term, int max)
        {
            return EngineContext.Current.Resolve<StoreService>().QuickFind(term, repository.Name).Take(max).ToList();
        }

        /// <summary>
        /// A new line of the order for count pieces of the product (or variant), priced as in the
        /// basket and taken from the stock as the config says; the order's prices include it. The
        /// caller saves the line.
        /// </summary>
        public virtual OrderItem AddProduct(Order order, string productUUID, string variantUUID, double count)
        {
            var config = configOf(order);
            var repository = order.GetRepository();
            var basket = EngineContext.Current.Resolve<Basket>();
            basket.DataRepository = repository;
            ServiceFactory.BasketService.AddToBasket(basket, productUUID, count, variantUUID, "");
            var item = newOrderItem(config, repository, order, basket.Items.Single());
            updateStore(config, repository, new[] { item });
            updateTotals(order, orderItems(order).Concat(new[] { item }));
            return item;
        }

        /// <summary>A new free-text line of the order: its total with VAT and its VAT rate (a fraction). The caller saves it.</summary>
        public virtual OrderItem AddTextItem(Order order, string title, string code, double amount, double priceTotalWithVat, double vatRate, double storeAmount)
        {
            var itemPriceWithVat = amount == 0 ? 0 : priceTotalWithVat / amount;
            var item = new OrderItem(GetFolderName(configOf(order), "Items"), order.GetRepository())
            {
                OrderUUID = order.UUID,
                Title = title,
                Code = code,
                Amount = (decimal)amount,
                ItemPriceWithVat = (decimal)itemPriceWithVat,
                ItemPrice = (decimal)(itemPriceWithVat / (1 + vatRate)),
                PriceTotal = (decimal)priceTotalWithVat,
                VatRate = (decimal)vatRate,
                StoreAmount = (decimal)storeAmount
            };
            updateTotals(order, orderItems(order).Concat(new[] { item }));
            return item;
        }

        /// <summary>Removes the line from the order, giving its blocked amount back to the stock.</summary>
        public virtual void RemoveItem(Order order, string itemUUID)
        {
            var items = orderItems(order);
            var item = items.First(it => it.UUID == itemUUID);
            returnToStore(order.GetRepository(), new[] { item });
            item.Delete();
            updateTotals(order, items.Where(it => it.UUID != itemUUID));
        }

        /// <summary>
        /// Sets the line's count and price with VAT (its price without VAT follows its VAT rate). A
        /// raised count takes the difference from the stock as a new line does; a lowered one gives
        /// back what the line blocks, up to the difference.
        /// </summary>
        public virtual void UpdateItem(Order order, string itemUUID, double count, double priceWithVat)
        {
            var items = orderItems(order);
            var item = items.First(it => it.UUID == itemUUID);
            var change = (decimal)count - (item.Amount ?? 0);
            var back = Math.Min(-change, item.BlockedAmount ?? 0);
            if (change > 0)
            {
                item.Amount = change;
                updateStore(configOf(order), order.GetRepository(), new[] { item });
            }
            else if (back > 0)
            {
                var blocked = item.BlockedAmount.Value;
                item.BlockedAmount = back;
                returnToStore(order.GetRepository(), new[] { item });
                item.BlockedAmount = blocked - back;
            }
            item.Amount = (decimal)count;
            item.ItemPriceWithVat = (decimal)priceWithVat;
            item.ItemPrice = (decimal)priceWithVat / (1 + (item.VatRate ?? 0));
            item.PriceTotal = (decimal)(count * priceWithVat);
            item.Save();
            updateTotals(order, items);
        }

        /// <summary>Gives the line's blocked amount back to the stock.</summary>
        public virtual void ReturnItemToStore(Order order, string itemUUID)
        {
            returnToStore(order.GetRepository(), orderItems(order).Where(it => it.UUID == itemUUID));
        }

        /// <summary>
        /// The state of the order in the shop config it was made with, or null when the config has
        /// no such state.
        /// </summary>
        public virtual OrderState GetOrderState(Order order)
        {
            return configOf(order).GetOrderState(order.OrderState);
        }

        public virtual ShopConfig.DeliveryDefinition GetOrderDelivery(string siteName, int deliveryId)
        {
            return ServiceFactory.ShopService.GetSiteService(siteName ?? Site.Current.FullName).GetDelivery(deliveryId);
        }

        public virtual ShopConfig.PaymentDefinition GetOrderPayment(string siteName, int paymentId)
        {
            return ServiceFactory.ShopService.GetSiteService(siteName ?? Site.Current.FullName).GetPayment(paymentId);
        }
    }
}
