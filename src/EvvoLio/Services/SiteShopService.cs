/*
 * Serves one site's shop settings by loading the site, its content repository and its shop config,
 * and by caching published VAT rates keyed by rate. The constructor's order matters: addRate saves
 * into the repository, and the VAT getters depend on rates 0, low and high being present, which
 * the constructor ensures. Deliveries and payments come from ShopConfig dictionaries keyed by id
 * strings. UpdateDeliveryPrices reconciles a caller's price list with these, keeping rows in
 * configured order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Sites.Models;
using EvvoLio.Cms.Config;
using EvvoLio.Models.Contents;
using EvvoLio.Models;
using Elvavex.Models.Contents;
using System.Web.Mvc;
using Elvavex.Helpers;

namespace EvvoLio.Services
{
	public class SiteShopService : ShopService
	{
		public string SiteName { get; private set; }

		/// <summary>
		/// Keys are fractional rates; for example, 0.15 is titled "Sazba 15%" when created.
		/// </summary>
		private Dictionary<double, VatRate> vatRates;
		internal Site site;
		private Repository repo;

		public SiteShopService( string siteName, string moduleKey = "")
		{
			SiteName = siteName;
			site = new Site(siteName).AsActual();
			repo = Elvavex.Services.ServiceFactory.DataRepository.GetRepository(site.Repository, false);
			ShopConfig = GetConfig(site, moduleKey);
			updateVatRates();
			// Missing standard rates are created and saved, so ZeroVat, LowVat and HighVat can
			// index without throwing.
			if (!vatRates.ContainsKey(0))
				addRate(0, "Sazba 0%" );
			if (!vatRates.ContainsKey(lowVatCurrentRate))
				addRate(lowVatCurrentRate, String.Format("Sazba {0:N0}%",lowVatCurrentRate * 100));
			if (!vatRates.ContainsKey(highVatCurrentRate))
				addRate(highVatCurrentRate, String.Format("Sazba {0:N0}%",highVatCurrentRate * 100));
		}

		protected virtual void updateVatRates()
		{
			// Only published records are loaded. DistinctBy keeps one record per rate, so
			// ToDictionary cannot hit a duplicate key.
			vatRates = repo.GetQuery("_VatRates", "VatRate").WhereEquals("Published", true).CastTo<VatRate>().DistinctBy(it => it.Rate).ToDictionary(it => (double)it.Rate, it => it);
		}

		protected virtual void addRate(double rate, string title )
		{
			// The rate is saved before it is cached, so later instances load it from the query.
			VatRate vatRate = new VatRate("_VatRates", repo) { Title = title, Rate = (decimal)rate, Published = true };
			vatRate.Save();
			vatRates.Add(rate, vatRate);
		}

		public virtual EvvoLio.Cms.Config.ShopConfig ShopConfig
		{
			get;
			private set;
		}

		/// <summary>
		/// Changes the list in place by updating matched rows, adding missing combinations,
		/// removing stale rows and sorting.
		/// </summary>
		public virtual void UpdateDeliveryPrices(List<EvvoLio.Models.DeliveryPrice> deliveryPrices)
		{
			foreach (var delivery in ShopConfig.deliveries.Values)
			{
				foreach (var payment in delivery.Payments.Values)
				{
					// An existing row keeps its titles unless they are empty, but its default
					// prices are always refreshed. The delivery default comes from
					// delivery.BasePrice here.
					var dp = deliveryPrices.FirstOrDefault(it => it.DeliveryId == delivery.Id && it.PaymentId == payment.Payment.Id);
					if (dp != null)
					{
						if (String.IsNullOrEmpty(dp.DeliveryTitle)) dp.DeliveryTitle = delivery.Title;
						if (String.IsNullOrEmpty(dp.PaymentTitle)) dp.PaymentTitle = payment.Payment.Title;
						dp.DefaultPriceOfDelivery = delivery.BasePrice;
						dp.DefaultPriceOfPayment = payment.PaymentPrice;
					}
					else
					{
						// Combinations with no stored row are added as not defined, allowed only
						// for global payments. Their delivery default comes from
						// payment.DeliveryPrice.
						dp = new EvvoLio.Models.DeliveryPrice {
							Defined = false,
							Allowed = payment.Global,
							DeliveryId = delivery.Id,
							DeliveryTitle = delivery.Title,
							PaymentId = payment.Payment.Id,
							PaymentTitle = payment.Payment.Title,
							DefaultPriceOfDelivery = payment.DeliveryPrice,
							DefaultPriceOfPayment = payment.PaymentPrice
						};
						deliveryPrices.Add(dp);
					}
				}
			}
			// Removes rows whose delivery, or whose payment under that delivery, is no longer
			// configured.
			deliveryPrices.RemoveAll(it =>
			{
				var delivery = ShopConfig.deliveries.Values.FirstOrDefault(it2 => it2.Id == it.DeliveryId);
				if (delivery == null) return true;
				var payment = delivery.Payments.Values.FirstOrDefault(it2 => it2.Payment.Id == it.PaymentId);
				return payment == null;
			});
			// Sorts by delivery Order and breaks ties by payment Order.
			deliveryPrices.Sort(delegate(EvvoLio.Models.DeliveryPrice a, EvvoLio.Models.DeliveryPrice b)
			{
				var res = compareDef<EvvoLio.Cms.Config.ShopConfig.DeliveryDefinition>(ShopConfig.deliveries, a.DeliveryId, b.DeliveryId, (it => it.Order));
				if (res == 0) return compareDef<EvvoLio.Cms.Config.ShopConfig.PaymentDefinition>(ShopConfig.payments, a.PaymentId, b.PaymentId, (it => it.Order));
				else return res;
			});
		}

		public virtual IEnumerable<EvvoLio.Cms.Config.ShopConfig.DeliveryDefinition> GetDeliveryPrices(IEnumerable<EvvoLio.Models.Contents.Product> products)
		{
			return ShopConfig.deliveries.Select(it => it.Value);
		}

		public virtual EvvoLio.Cms.Config.ShopConfig.DeliveryDefinition GetDelivery(int deliveryId)
		{
			return ShopConfig.deliveries.Select(it => it.Value).FirstOrDefault(it => it.Id == deliveryId);
		}

		public virtual IEnumerable<EvvoLio.Cms.Config.ShopConfig.DeliveryDefinition> GetDeliveries()
		{
			return ShopConfig.deliveries.Select(it => it.Value);
		}

		public virtual EvvoLio.Cms.Config.ShopConfig.PaymentDefinition GetPayment(int paymentId)
		{
			return ShopConfig.payments.Select(it => it.Value).FirstOrDefault(it => it.Id == paymentId);
		}

		public virtual IEnumerable<EvvoLio.Cms.Config.ShopConfig.PaymentDefinition> GetPayments()
		{
			return ShopConfig.payments.Select(it => it.Value);
		}

		/// <summary>
		/// Ids are looked up as strings. If a is missing the result is 100, so a goes after;
		/// otherwise a missing b gives -100. For example, Order 2 against Order 5 gives a negative
		/// result.
		/// </summary>
		protected virtual int compareDef<T>( Dictionary<string, T>dict, int aId, int bId, Func<T, int> orderFunc ) where T: class
		{
			T defA;
			dict.TryGetValue(aId.ToString(), out defA);
			T defB;
			dict.TryGetValue(bId.ToString(), out defB);
			if (defA == null) return 100;
			if (defB == null) return -100;
			return orderFunc(defA).CompareTo(orderFunc(defB));
		}

		public virtual string GetProductUrl( EvvoLio.Models.Contents.Product product, EvvoLio.Models.Contents.ProductVariant  variant )
		{
			// UrlEncode turns spaces into plus signs, so a variant titled "Red XL" gives
			// /produkt/key#Red+XL.
			if (variant != null) return string.Format("/produkt/{0}#{1}", product.UserKey, HttpUtility.UrlEncode(variant.Title) );
			return string.Format("/produkt/{0}", product.UserKey); 
		}

		public virtual double DefaultVatRate { get { return ShopConfig.DefaultVatRate; } }
		public virtual PriceType PriceType { get { return ShopConfig.PriceType; } } 

		public virtual VatRate DefaultVat
		{
			get
			{
				// Throws KeyNotFoundException when DefaultVatRate is not among the cached rates;
				// the constructor adds only 0, low and high.
				return vatRates[ShopConfig.DefaultVatRate];
			}
		}

		public virtual VatRate ZeroVat
		{
			get
			{
				return vatRates[0];
			}
		}

		public virtual VatRate LowVat
		{
			get
			{
				return vatRates[lowVatCurrentRate];
			}
		}

		public virtual VatRate HighVat
		{
			get
			{
				return vatRates[highVatCurrentRate];
			}
		}

		public virtual IEnumerable<SelectListItem> GetVatRatesSelectItems()
		{
			foreach (var v in vatRates)
			{
				yield return new SelectListItem()
				{
					Text = v.Value.Title,
					Value = v.Value.Rate.ToString()
				};
			}
		}

		public virtual IEnumerable<Elvavex.Models.Contents.Parameter> GetAllParameters()
		{
			// Unlike the VAT rates, this query does not filter by Published.
			return repo.GetQuery("_Parameters", "Parameter").Select(it => it.CastTo<Elvavex.Models.Contents.Parameter>());
		}

		public virtual IEnumerable<PriceCategory> GetPriceCategories()
		{
			return repo.GetQuery("_PriceCategories", "PriceCategory").Select(it => it.CastTo<PriceCategory>());
		}
	}
}
