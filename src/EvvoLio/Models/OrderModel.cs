/*
 * Holds an order during checkout. OrderModelBase<O,B> serializes its inputs as data members:
 * addresses, agreements, user fields and the chosen delivery and payment ids. The derived state is
 * rebuilt in init, which runs both from the constructor and after deserialization. The basket,
 * delivery price and totals are not stored: each read asks the ServiceFactory services again. A
 * shared static KnownTypes list collects the concrete model, order and basket types as models are
 * created. OrderListModel is a paged order list with filter fields, and the small classes below
 * carry delivery options and per-rate VAT figures.
 */
using EvvoLio.Models.ViewModel;
using Elvavex;
using Kooboo.CMS.Common.Persistence.Non_Relational;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using Kooboo.CMS.Common.Runtime.Dependency;
using Elvavex.Models;
using EvvoLio.Services;
using Elvavex.Models.Contents;
using EvvoLio.Models.Contents;
using EvvoLio.Cms.Config;
using Kooboo.CMS.Sites.Models;
using System.Runtime.Serialization;
using System.Web.Mvc;
using Kooboo.CMS.Common;

namespace EvvoLio.Models
{
    #region OrderListModel

    public class OrderListModel : Elvavex.Models.ListWithDetailModel<OrderConfig, Order>
    {
        /// <summary>
        /// Returns the base class's paged Items under an order-specific name.
        /// </summary>
        public Kooboo.Web.Mvc.Paging.PagedList<Order> Orders
        {
            get
            {
                return this.Items;
            }
        }

        #region Filtering

        [UIHint("Date")]
        [DataType(DataType.Date, ErrorMessage = "Neplatný formát datumu.")]
        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy}", ApplyFormatInEditMode = true)]
        public DateTime? DatumOd { get; set; }

        [UIHint("Date")]
        [DataType(DataType.Date, ErrorMessage = "Neplatný formát datumu.")]
        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy}", ApplyFormatInEditMode = true)]
        public DateTime? DatumDo { get; set; }

        [UIHint("DropDownList")]
        [Kooboo.Web.Mvc.DataSource(typeof(Elvavex.Models.DataSources.OrderStateSource))]
        [Elvavex.Models.Metadata.FieldDisplay(Name = "Stav objednávky")]
        [Display(Name = "Stav objednávky")]
        public string OrderState { get; set; }

        #endregion

        /// <summary>
        /// When a folder name is configured, the folder is checked against the "Order" schema
        /// before base initialisation. An empty name skips the check.
        /// </summary>
        public override void InitConfig()
        {
            if (!string.IsNullOrEmpty(Config.FolderName))
            {
                Kooboo.CMS.Content.Models.Repository repo = Elvavex.Helpers.ConfigHelper.GetRepository(Config);
                Elvavex.Helpers.RepositoryHelper.CheckFolder(repo, Config.FolderName, "Order");
            }

            base.InitConfig();
        }

    }
    #endregion

    /// <summary>
    /// Closes the base over the plain Order and Basket types and is registered as the IOrderModel
    /// under the key "OrderModel".
    /// </summary>
    [Kooboo.CMS.Common.Runtime.Dependency.Dependency(typeof(IOrderModel), ComponentLifeStyle.Transient, Key ="OrderModel", Order = 1)]
    [DataContract]
    public class OrderModel : OrderModelBase<Order, Basket>
    {
        public OrderModel(string siteName, string moduleKey, int currentPage) : base(siteName, moduleKey, currentPage)
        {

        }
    }
    #region static

    public static class OrderModelStatic
    {
        /// <summary>
        /// A process-wide list of types. Instance code locks on the list itself before checking or
        /// adding to it.
        /// </summary>
        public static List<Type> KnownTypes = new List<Type>();
    }

    #endregion

    #region OrderModelBase

    [DataContract]
    public abstract class OrderModelBase<O,B> : IStringFormater, IOrderModel
        where O : Order
        where B : Basket
    {
        
        #region Constructors

        /// <summary>
        /// Adds O and B only the first time this runtime type is seen. If the runtime type is
        /// already listed, they are not checked again.
        /// </summary>
        protected OrderModelBase()
        {
            var myType = this.GetType();
            lock (OrderModelStatic.KnownTypes)
                if (!OrderModelStatic.KnownTypes.Contains(myType))
                {
                    OrderModelStatic.KnownTypes.Add(myType);
                    if (!OrderModelStatic.KnownTypes.Contains(typeof(O)))
                        OrderModelStatic.KnownTypes.Add(typeof(O));
                    if (!OrderModelStatic.KnownTypes.Contains(typeof(B)))
                        OrderModelStatic.KnownTypes.Add(typeof(B));
                }
        }

        /// <summary>
        /// Runs once for each closed generic type and adds the base order types without checking
        /// for their presence.
        /// </summary>
        static OrderModelBase()
        {
            OrderModelStatic.KnownTypes.Add(typeof(OrderModelBase<Order,Basket>));
            OrderModelStatic.KnownTypes.Add(typeof(Order));
        }
        #endregion

        #region Properties

        [DataMember]
        public string ModuleKey { get; set; }
        
        [DataMember]
        public string SiteName { get; set; }
        
        [DataMember]
        public int CurrentPage { get; set; }

        public IEnumerable<ModelState> Errors { get; set; }
        public bool HasErrors
        {
            // Errors can hold ModelState entries with no messages, so this can be true while
            // ErrorText is empty.
            get { return Errors != null && Errors.Any(); }
        }
        public string ErrorText
        {
            // Flattens every message of every entry and joins them with "<br />" plus a newline.
            // The result is "" when Errors is null.
            get { return Errors == null ? "" : Elvavex.Helpers.CollectionHelpers.Join(Errors.SelectMany(it => it.Errors).Select(it => it.ErrorMessage), @"<br />" + Environment.NewLine); }
        }

        [DataMember]
        public O Order { get; set; }

        [DataMember]
        public Address Address { get; set; }

        [DataMember]
        public Address DeliveryAddress { get; set; }

        [DataMember]
        public bool UseDeliveryAddress { get; set; }

        [DataMember]
        public bool UseCompanyInfo { get;set; }

        [DataMember]
        [Required]
        public bool ConditionAgreement { get; set; }

        [DataMember]
        public bool NewsletterAgreement { get; set; }

        [DataMember]
        public int CurrentDeliveryId { get; set; }

        [DataMember]
        public int CurrentPaymentId { get; set; }

        [DataMember]
        public bool RegisterUser { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        public string PasswordAgain { get; set; }

        public string RedirectUrl { get; set; }

        [DataMember]
        public bool UpdateStoreAmount { get; set; }

        [DataMember]
        public virtual string MemberUUID { get; set; }

        public IEnumerable<OrderDelivery> Deliveries { get; set; }

        public IEnumerable<OrderDelivery> Payments { get; set; }

        public OrderDelivery CurrentDelivery
        {
            get
            {
                // Gives null when no option has the chosen id. Deliveries must already be filled,
                // which init does.
                return Deliveries.FirstOrDefault(it => it.Id == CurrentDeliveryId);
            }
        }

        public OrderDelivery CurrentPayment
        {
            get
            {
                // Same lookup over Payments. Gives null when nothing matches.
                return Payments.FirstOrDefault(it => it.Id == CurrentPaymentId);
            }
        }

        public IEnumerable<VatInfo> VatSummary
        {
            get
            {
                // Groups the basket items by VAT rate, sums their prices and sorts by rate. For
                // example, items (21, 100), (15, 50) and (21, 30) give (15, 50) and then (21,
                // 130).
                return from it in Basket.Items.GroupBy(it => it.VatRate)
                       select new VatInfo
                       {
                           VatRate = it.Key,
                           Price = it.Sum(p => p.Price)
                       }
                    into info
                    orderby info.VatRate
                    select info;            
            }
        }


        #endregion
        
        #region Fields

        public B Basket
        {
            get
            {
                // Fetched from the basket service on every read and cast to B. The cast throws if
                // the returned basket is not a B.
                return (B)ServiceFactory.BasketService.GetBasket(this.ModuleKey, true);
            }
        }

        public decimal DeliveryPrice
        {
            get
            {
                // Worked out by the order service from this model's current state, so it is
                // computed again on each read.
                return ServiceFactory.OrderService.GetDeliveryPrice(this);
            }
        }

        public string FormatedDeliveryPrice
        {
            get
            {
                return ServiceFactory.ShopService.FormatFrontPrice(DeliveryPrice);
            }
        }

        public decimal TotalPrice
        {
            get
            {
                // Without an order the total is zero. A null PriceWithVat counts as 0, so 1000
                // with a delivery price of 99 gives 1099.
                if (Order == null)
                    return decimal.Zero;

                return Order.PriceWithVat.GetValueOrDefault() + DeliveryPrice;
            }
        }

        public string FormatedTotalPrice
        {
            get
            {
                return ServiceFactory.ShopService.FormatFrontPrice(TotalPrice);
            }
        }

        #endregion

        #region Object initilization

        /// <summary>
        /// Deliveries are refreshed before the chosen id is checked against them. When the id is
        /// not among them, the first option's id is used, or 0 when there are none.
        /// </summary>
        private void init()
        {
            ServiceFactory.OrderService.UpdateModelDeliveries(this);
            if (Deliveries.Any(it => it.Id == this.CurrentDeliveryId))
            {
                ServiceFactory.OrderService.SetOrderDelivery(this, this.CurrentDeliveryId);
            } 
            else
            {
                ServiceFactory.OrderService.SetOrderDelivery(this, Deliveries.Select(it => it.Id).FirstOrDefault());
            }

            // The address objects are created before they are handed to the Order, so the model
            // and the order hold the same instances.
            if (this.Address == null)
            {
                this.Address = new Address();
            }

            if (this.DeliveryAddress == null)
            {
                this.DeliveryAddress = new Address();
            }

            if (Order == null)
            {
                this.Order = ElvavexContentWrapper.Create<O>();
                // The name of the current site is preferred, and SiteName is used when no site is
                // current.
                this.Order.OrderSite = Site.Current == null ? this.SiteName : Site.Current.FullName;

                // The created order's runtime type may differ from O, so it is added to the shared
                // type list as well.
                lock (OrderModelStatic.KnownTypes)
                    if (!OrderModelStatic.KnownTypes.Contains(Order.GetType()))
                        OrderModelStatic.KnownTypes.Add(Order.GetType());

            }

            this.Order.Address = this.Address;
            this.Order.DeliveryAddress = this.DeliveryAddress;

            // Only fills an empty MemberUUID. A value already on the model wins over the order's.
            if (string.IsNullOrEmpty(this.MemberUUID))
                this.MemberUUID = Order.MemberUUID;
        }
        #endregion

        Order IOrderModel.Order
        {
            get { return Order; }
            // Casts to O, so assigning an order of another type through the interface throws.
            set { Order = (O)value; }
        }
        Basket IOrderModel.Basket
        {
            get
            {
                return Basket;
            }
            // The basket always comes from the service, so the value assigned here is dropped.
            set
            {
            }
        }

        public Order GetOrder()
        {
            return Order;
        }

        public Basket GetBasket()
        {
            return Basket;
        }

        /// <summary>
        /// DataContractSerializer does not run constructors, so the deliveries, addresses and order
        /// are rebuilt here after the members are restored.
        /// </summary>
        [OnDeserialized]
        public void OnDeserialize(StreamingContext context)
        {
            this.init();
        }

        /// <summary>
        /// Runs the parameterless constructor first to record the types, then sets the defaults,
        /// then runs init, which relies on SiteName and ModuleKey.
        /// </summary>
        protected OrderModelBase(string siteName, string moduleKey, int currentPage)
            : this()
        {
            SiteName = siteName;
            ModuleKey = moduleKey;
            CurrentPage = currentPage;
            RegisterUser = false;
            UseDeliveryAddress = false;
            ConditionAgreement = false;
            // Unlike the other flags, the newsletter agreement starts as true.
            NewsletterAgreement = true;
            UseCompanyInfo = false;
            UpdateStoreAmount = true;

             this.init();
        }

        public string Format(string template)
        {
                    

                    // Hands the template and this model to FormatProperties and returns its
                    // result.
                    template = Elvavex.Helpers.ReflectionHelper.FormatProperties<IStringFormater>(this, template);
          
                            
            return template;
        }

    }
    #endregion
    #region OrderDelivery

    [DataContract]
    public class OrderDelivery
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public double Price { get; set; }

        public string FormatedPrice
        {
            get
            {
                // Converts the stored double to decimal before formatting.
                return EvvoLio.Services.ServiceFactory.ShopService.FormatFrontPrice((decimal)this.Price);
            }
        }
    }
    #endregion

    public class VatInfo
    {
        public double VatRate { get; set; }
        public double Price { get; set; }
        /// <summary>
        /// VatRate is a percentage here: a rate of 21 on 100 gives a VAT of 21 and a gross price of
        /// 121.
        /// </summary>
        public double Vat { get { return Price * VatRate / 100.0; } }
        public double PriveWithVat { get { return Price * (1.0 + VatRate / 100.0); } }
   }

    public class VatTableItem
    {
        public decimal VatRate { get; set; }
        public decimal PriceWithoutVat { get; set; }
        public decimal PriceWithVat { get; set; }
        public decimal Vat { get; set; }

        public VatTableItem(decimal vatRate)
        {
            VatRate = vatRate;
        }

        public void AddPriceWithVat(decimal priceTotal)
        {
            // VatRate is a fraction here, not a percentage: 0.21 with 121 gives 100 without VAT
            // and 21 VAT. Each call adds to the running totals, and a rate of -1 divides by zero.
            var priceWithoutVat = priceTotal / (decimal.One + VatRate);
            PriceWithVat += priceTotal;
            PriceWithoutVat += priceWithoutVat;
            Vat += priceTotal - priceWithoutVat;
        }
    }

}
