/*
 * Represents a shop order as a content item whose fields are read and written by name through the
 * base wrapper's GetValue and SetValue. Linked billing and delivery addresses, order items,
 * messages and the shop config are resolved lazily through helper objects built in init. init runs
 * from every constructor and again after deserialization. Display-only properties combine stored
 * fields with lookups through ServiceFactory for order state, delivery, payment and price
 * formatting. Save writes the linked addresses first and then the order through the base class.
 */
#region

using System;
using Elvavex.Models.Contents;
using Elvavex.Models.Metadata;
using Elvavex.Utils;
using EvvoLio.Cms.Config;
using EvvoLio.Services;
using GridMvc.DataAnnotations;
using GridColumnAttribute = GridMvc.DataAnnotations.GridColumnAttribute;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Query.Expressions;
using Kooboo.CMS.Sites.Models;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.Web.Mvc.Grid2.Design;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using Kooboo.Web.Mvc.Grid2;
using System.Web.Mvc;

#endregion

namespace EvvoLio.Models.Contents
{
	/// <summary>
	/// Registered as a transient ElvavexContentWrapper under key "Order", so each resolution by
	/// that key yields a new instance. Grid rows are checkable and identified by their UUID.
	/// </summary>
	[DependencyAttribute(typeof(ElvavexContentWrapper), ComponentLifeStyle.Transient, Order = 1, Key = "Order")]
	[DataContract]
	[SchemaDisplay("Order")]
	[MetadataType(typeof(OrderMetadata))]
	[Grid(Checkable = true, IdProperty = "UUID")]
	public class Order : ElvavexContentWrapper
	{
        /// <summary>
        /// Link to the billing address through the "AddressUUID" field. Like the other helpers it
        /// is built in init, not at declaration, so the deserialization path can rebuild it as
        /// well.
        /// </summary>
        private LazyLink<Address, Order> address;
        private LazyLink<Address, Order> deliveryAddress;
        /// <summary>
        /// Child OrderItem records, matched by their OrderUUID against this order.
        /// </summary>
        private LazySlaves<OrderItem, Order> orderItems;
        /// <summary>
        /// Child Message records, matched by ParentUUID and further narrowed by folder in the
        /// Messages getter.
        /// </summary>
        private LazySlaves<Message, Order> messages;

		/// <summary>
		/// Passes "Order" to the base wrapper, the same name used as the dependency key and schema
		/// display. Every other constructor chains here, so init always runs before any field is
		/// assigned.
		/// </summary>
		public Order()
            : base("Order")
		{
			init();
		}

		/// <summary>
		/// Runs after this(), so the lazy helpers already exist when the repository is attached.
		/// </summary>
		public Order(Repository repo)
			: this()
		{
			this.repository = repo;
		}

		/// <summary>
		/// The repository defaults to null when omitted; only the folder name is required.
		/// </summary>
		public Order(string folderName, Repository repo = default(Repository))
			: this()
		{

			this.FolderName = folderName;
			this.repository = repo;
		}

		/// <summary>
		/// Rebuilds all lazy helpers and applies defaults. DataContract deserialization does not
		/// run constructors, so OnDeserialize must call this too or the helper fields would stay
		/// null.
		/// </summary>
		private void init()
		{
			//Create empty address if not exists
			address = new LazyLink<Address, Order>("AddressUUID", false) { CreateBlankOnEmpty = true };
			//Create empty delivery address if not exists
			deliveryAddress = new LazyLink<Address, Order>("DeliveryAddressUUID", false) { CreateBlankOnEmpty = true };
			orderItems = new LazySlaves<OrderItem, Order>(par => par.OrderUUID);
			messages = new LazySlaves<Message, Order>(par => par.ParentUUID);
			// The lambda reads OrderSite and ConfigUUID when the config is requested, not when
			// init runs, so values set after construction are the ones used.
			getConfig = new LazyGet< ShopConfig,Order>(par => Elvavex.Services.ServiceFactory.ConfigManager.Get<ShopConfig>(new Site(par.OrderSite), par.ConfigUUID, true, true));
			// The default applies only when no PayState is stored. A new order starts at 10
			// (Nova_objednavka), while a deserialized order keeps its stored state.
			if (!PayState.HasValue) {
				PayState = (int)PayStateEnum.Nova_objednavka;
			}
			//from Kooboo 5.13.4.2, we need to manualy assign the user. So the Save doesn't fail because of "UserNull" exception
			SetUserOnSave = false;
		}

		[DataMember()]
		[Display(Name = "Number", Order = 10, GroupName = "")]
		[GridColumn(Title = "Number", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string Number
		{
			get
			{
				return GetValue<string>("Number", null);				
			}
			set
			{
				SetValue("Number", value);
			}
		}

		[DataMember()]
		[Display(Name = "Date", Order = 20, GroupName = "")]
		[GridColumn(Title = "Date", FilterEnabled = true, FilterWidgetType = "DateTimeFilterWidget")]
		public virtual DateTime? Date
		{
			get
			{
				return GetValue<DateTime?>("Date", default(DateTime?));				
			}
			set
			{
				SetValue("Date", value);
			}
		}

		/// <summary>
		/// A free-text value stored separately from the numeric PayState; nothing in this class
		/// keeps the two in step.
		/// </summary>
		[DataMember()]
		[Display(Name = "Stav platby", Order = 30, GroupName = "")]
		[GridColumn(Title = "Stav platby", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string OrderState
		{
			get
			{
				return GetValue<string>("OrderState", null);
				
			}
			set
			{
				SetValue("OrderState", value);
			}
		}

		/// <summary>
		/// Raw integer view of the pay state, meant to hold PayStateEnum values. It shares the
		/// "PayState" field with PayStateEnumValue.
		/// </summary>
		[DataMember()]
		[Display(Name = "PayState", Order = 40, GroupName = "")]
		[GridColumn(Title = "PayState", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
		public virtual int? PayState
		{
			get
			{
				return GetValue<int?>("PayState", default(int?));				
			}
			set
			{
				SetValue("PayState", value);
			}
		}
		/// <summary>
		/// Enum view of the same "PayState" field; the setter stores the int, so both views always
		/// agree. For example, a stored 30 reads back as Zaplacena. When unset it returns
		/// default(PayStateEnum), which is 0 and not a declared member.
		/// </summary>
		[GridHiddenColumn]
		public virtual PayStateEnum PayStateEnumValue
		{
			get
			{
				return GetValue<PayStateEnum>("PayState", default(PayStateEnum));
			}
			set
			{
				SetValue("PayState", (int)value);
			}
		}
		/// <summary>
		/// Returns the enum member name, such as "Cekame_na_platbu" for 20. For an unset or
		/// undeclared value, Enum.ToString gives the number instead, such as "0".
		/// </summary>
		public virtual string PayStateEnumText
		{
			get
			{
				return GetValue<PayStateEnum>("PayState", default(PayStateEnum)).ToString();
			}
		}

		[DataMember()]
		[Display(Name = "DeliveryId", Order = 50, GroupName = "")]
		[GridColumn(Title = "DeliveryId", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
		public virtual int? DeliveryId
		{
			get
			{
				return GetValue<int?>("DeliveryId", default(int?));				
			}
			set
			{
				SetValue("DeliveryId", value);
			}
		}

		[DataMember()]
		[Display(Name = "PaymentId", Order = 60, GroupName = "")]
		[GridColumn(Title = "PaymentId", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
		public virtual int? PaymentId
		{
			get
			{
				return GetValue<int?>("PaymentId", default(int?));				
			}
			set
			{
				SetValue("PaymentId", value);
			}
		}

		[DataMember()]
		[Display(Name = "DeliveryPrice", Order = 70, GroupName = "")]
		[GridColumn(Title = "DeliveryPrice", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
		public virtual decimal? DeliveryPrice
		{
			get
			{
				return GetValue<decimal?>("DeliveryPrice", default(decimal?));				
			}
			set
			{
				SetValue("DeliveryPrice", value);
			}
		}

		[DataMember()]
		[Display(Name = "PaymentPrice", Order = 80, GroupName = "")]
		[GridColumn(Title = "PaymentPrice", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
		public virtual decimal? PaymentPrice
		{
			get
			{
				return GetValue<decimal?>("PaymentPrice", default(decimal?));				
			}
			set
			{
				SetValue("PaymentPrice", value);
			}
		}

		/// <summary>
		/// Net price; Vat subtracts this from PriceWithVat.
		/// </summary>
		[DataMember()]
		[Display(Name = "Price", Order = 90, GroupName = "")]
		[GridColumn(Title = "Price", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
		public virtual decimal? Price
		{
			get
			{
				return GetValue<decimal?>("Price", default(decimal?));				
			}
			set
			{
				SetValue("Price", value);
			}
		}

		[DataMember()]
		[Display(Name = "PriceWithVat", Order = 100, GroupName = "")]
		[GridColumn(Title = "PriceWithVat", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
		public virtual decimal? PriceWithVat
		{
			get
			{
				return GetValue<decimal?>("PriceWithVat", default(decimal?));				
			}
			set
			{
				SetValue("PriceWithVat", value);
			}
		}

		/// <summary>
		/// Total price, which FormatedPriceTotal formats for display.
		/// </summary>
		[DataMember()]
		[Display(Name = "PriceTotal", Order = 110, GroupName = "")]
		[GridColumn(Title = "PriceTotal", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
		public virtual decimal? PriceTotal
		{
			get
			{
				return GetValue<decimal?>("PriceTotal", default(decimal?));				
			}
			set
			{
				SetValue("PriceTotal", value);
			}
		}

		[DataMember()]
		[Display(Name = "Description", Order = 120, GroupName = "")]
		[GridColumn(Title = "Description", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string Description
		{
			get
			{
				return GetValue<string>("Description", null);				
			}
			set
			{
				SetValue("Description", value);
			}
		}

		[DataMember()]
		[Display(Name = "PaySystemCode", Order = 130, GroupName = "")]
		[GridColumn(Title = "PaySystemCode", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string PaySystemCode
		{
			get
			{
				return GetValue<string>("PaySystemCode", null);				
			}
			set
			{
				SetValue("PaySystemCode", value);
			}
		}

		/// <summary>
		/// Key the address link reads to find the billing Address record.
		/// </summary>
		[DataMember()]
		[Display(Name = "AddressUUID", Order = 140, GroupName = "")]
        [GridColumn(Title = "AddressUUID", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string AddressUUID
		{
			get
			{
				return GetValue<string>("AddressUUID", null);				
			}
			set
			{
				SetValue("AddressUUID", value);
			}
		}
        /// <summary>
        /// Key the deliveryAddress link reads to find the delivery Address record.
        /// </summary>
        [DataMember()]
        [Display(Name = "DeliveryAddressUUID", Order = 150, GroupName = "")]
        [GridColumn(Title = "DeliveryAddressUUID", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string DeliveryAddressUUID
        {
            get
            {
                return GetValue<string>("DeliveryAddressUUID", null);				
            }
            set
            {
                SetValue("DeliveryAddressUUID", value);
            }
        }
		
		[DataMember()]
		[Display(Name = "IC", Order = 170, GroupName = "")]
        [GridColumn(Title = "IC", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string IC
		{
			get
			{
				return GetValue<string>("IC", null);
				
			}
			set
			{
				SetValue("IC", value);
			}
		}

		[DataMember()]
		[Display(Name = "DIC", Order = 180, GroupName = "")]
        [GridColumn(Title = "DIC", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string DIC
		{
			get
			{
				return GetValue<string>("DIC", null);
				
			}
			set
			{
				SetValue("DIC", value);
			}
		}

		[DataMember()]
		[Display(Name = "Email", Order = 190, GroupName = "")]
        [GridColumn(Title = "Email", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string Email
		{
			get
			{
				return GetValue<string>("Email", null);				
			}
			set
			{
				SetValue("Email", value);
			}
		}
		
		/// <summary>
		/// Combined with OrderSite by getConfig to load the ShopConfig.
		/// </summary>
		[DataMember()]
		[Display(Name = "ID of shop config", Order = 200, GroupName = "")]
        [GridColumn(Title = "ID of shop config", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string ConfigUUID
		{
			get
			{
				return GetValue<string>("ConfigUUID", null);				
			}
			set
			{
				SetValue("ConfigUUID", value);
			}
		}
		
		[DataMember()]
		[Display(Name = "Member Username", Order = 210, GroupName = "")]
		[GridColumn(Title = "Member Username", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string MemberUUID
		{
			get
			{
				return GetValue<string>("MemberUUID", null);				
			}
			set
			{
				SetValue("MemberUUID", value);
			}
		}
		
		[DataMember()]
		[Display(Name = "Order currency", Order = 220, GroupName = "")]
		[GridColumn(Title = "Order currency", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string Currency
		{
			get
			{
				return GetValue<string>("Currency", null);
			}
			set
			{
				SetValue("Currency", value);
			}
		}
		/// <summary>
		/// Site name used to build the Site for config lookup. It is also passed to price
		/// formatting and to the delivery and payment lookups.
		/// </summary>
		[DataMember()]
		[Display(Name = "Order from site", Order = 220, GroupName = "")]
		[GridColumn(Title = "Order from site", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string OrderSite
		{
			get
			{
				return  GetValue<string>("OrderSite", null);
			}
			set
			{
				SetValue("OrderSite", value);
			}
		}
        [DataMember()]
        [Display(Name = "DIČ zkontrolováno", Order = 230, GroupName = "")]
        [GridColumn(Title = "DIČ zkontrolováno", FilterEnabled = true, FilterWidgetType = "BooleanFilterWidget")]
        public virtual bool? VatNumberChecked
        {
            get
            {
                return GetValue<bool?>("VatNumberChecked", default(bool?));
            }
            set
            {
                SetValue("VatNumberChecked", value);
            }
        }

		[DataMember()]
		[Display(Name = "TrackingCodes", Order = 230, GroupName = "")]
		[GridColumn(Title = "TrackingCodes", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string TrackingCodes
		{
			get
			{
				return GetValue<string>("TrackingCodes", null);				
			}
			set
			{
				SetValue("TrackingCodes", value);
			}
		}

		[DataMember()]
		[Display(Name = "Dokumenty", Order = 270, GroupName = "")]
		[GridColumn(Title = "Dokumenty", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string Documents
		{
			get
			{
				return GetValue<string>("Documents", null);
				
			}
			set
			{
				SetValue("Documents", value);
			}
		}

		[DataMember()]
		[Display(Name = "Místo pro doručení", Order = 290, GroupName = "")]
		[GridColumn(Title = "Místo pro doručení", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string DeliveryPlace
		{
			get
			{
				return GetValue<string>("DeliveryPlace", null);
				
			}
			set
			{
				SetValue("DeliveryPlace", value);
			}
		}

		[DataMember()]
		[Display(Name = "Interní poznámky", Order = 310, GroupName = "")]
		[GridColumn(Title = "Interní poznámky", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
		public virtual string Notes
		{
			get
			{
				return GetValue<string>("Notes", null);
				
			}
			set
			{
				SetValue("Notes", value);
			}
		}

		[DataMember()]
		[Display(Name = "Povoleno zaslání Heureky", Order = 320, GroupName = "")]
		[GridColumn(Title = "Povoleno zaslání Heureky", FilterEnabled = true, FilterWidgetType = "BooleanFilterWidget")]
		public virtual bool? HeurekaConfirm
		{
			get
			{
				return GetValue<bool?>("HeurekaConfirm", default(bool?));
			}
			set
			{
				SetValue("HeurekaConfirm", value);
			}
		}

		[DataMember()]
		[Display(Name = "Registrovat uživatele", Order = 330, GroupName = "")]
		[GridColumn(Title = "Registrovat uživatele", FilterEnabled = true, FilterWidgetType = "BooleanFilterWidget")]
		public virtual bool? RegistrationConfirm
		{
			get
			{
				return GetValue<bool?>("RegistrationConfirm", default(bool?));
			}
			set
			{
				SetValue("RegistrationConfirm", value);
			}
		}

        /// <summary>
        /// The getter passes this order so the link can read AddressUUID. The link was created with
        /// CreateBlankOnEmpty, per its comment in init.
        /// </summary>
        public Address Address
        {
            get
            {
                return address.GetValue(this);
            }
            set
            {
                address.SetValue(value);
            }
        }

        public Address DeliveryAddress
        {
            get
            {
                return deliveryAddress.GetValue(this);
            }
            set
            {
                deliveryAddress.SetValue(value);
            }
        }

        /// <summary>
        /// Kept out of JavaScriptSerializer output, so serializing an order for script does not
        /// trigger the lazy item load.
        /// </summary>
        [ScriptIgnore]
        public IEnumerable<OrderItem> OrderItems
        {
            get
            {
                return orderItems.GetValue(this);
            }
            set
            {
                orderItems.SetValue(value);
            }
        }

        /// <summary>
        /// Kept out of JavaScriptSerializer output for the same reason as OrderItems.
        /// </summary>
        [ScriptIgnore]
        public IEnumerable<Message> Messages
        {
            get
            {
                //Check changes - folderName changes every save
                if (messages.FilterExpression == null)
                    messages.FilterExpression = new WhereEqualsExpression("ParentFolder", FolderName);
                // The folder filter is set only on the first read and uses the FolderName current
                // at that moment. Later reads on the same instance reuse that filter.
                return messages.GetValue(this);
            }
            set
            {

                this.messages.SetValue(value);
            }
        }
        /// <summary>
        /// Returns null when the order has no address, instead of throwing.
        /// </summary>
        public string Phone
        {
            get
            {
                if (Address != null)
                    return Address.Phone;
                return null;
            }
        }
        /// <summary>
        /// Company is also read by FullName to decide whether to append ", company".
        /// </summary>
        public string Company
        {
            get
            {
                if (Address != null)
                    return Address.Company;
                return null;
            }
        }

        /// <summary>
        /// Derived rather than stored, and null if either price is missing. Example: PriceWithVat
        /// 121 and Price 100 give 21.
        /// </summary>
        public decimal? Vat
        {
            get
            {
                return (PriceWithVat == null || Price == null) ? null : (PriceWithVat - Price);
            }
        }

        /// <summary>
        /// A missing PriceWithVat is formatted as 0, so the display never fails on an unpriced
        /// order.
        /// </summary>
        public string FormatedPriceWithVat
        {
            get
            {
                return ServiceFactory.ShopService.FormatFrontPrice(OrderSite, Currency,PriceWithVat ?? 0M,true, true);
            }
        }

        /// <summary>
        /// A missing PriceTotal is likewise formatted as 0.
        /// </summary>
        public string FormatedPriceTotal
        {
            get
            {
                return ServiceFactory.ShopService.FormatFrontPrice(OrderSite, Currency, PriceTotal ?? 0M, true, true);
            }
        }

        /// <summary>
        /// Returns "" when no site can be determined, either from OrderSite or from Site.Current.
        /// Returns "-" when the service finds no matching state.
        /// </summary>
        public string OrderStateTitle
        {
            get
            {
                if (string.IsNullOrEmpty(OrderSite)
                    && Site.Current == null)
                    return "";
                var state = ServiceFactory.OrderService.GetOrderState(this);
                return state == null ? "-" : state.Title;

            }
        }

        /// <summary>
        /// Returns "-" when there is no DeliveryId or no site context, or when the service finds no
        /// matching delivery. OrderSite may be empty here when Site.Current is present.
        /// </summary>
        public string DeliveryTitle
        {
            get
            {
                if (!DeliveryId.HasValue
                    || (string.IsNullOrEmpty(OrderSite)
                    && Site.Current == null))
                    return "-";
                var delivery = ServiceFactory.OrderService.GetOrderDelivery(OrderSite,DeliveryId.Value);
                return delivery == null ? "-" : delivery.Title;
            }
        }

        /// <summary>
        /// Uses the same fallbacks as DeliveryTitle, but for the payment method.
        /// </summary>
        public string PaymentTitle
        {
            get
            {
                if(!PaymentId.HasValue
                    || (string.IsNullOrEmpty(OrderSite) 
                    && Site.Current == null))
                    return "-";
                
                var payment = ServiceFactory.OrderService.GetOrderPayment(OrderSite,PaymentId.Value);
                return payment == null ? "-" : payment.Title;
            }
        }
        /// <summary>
        /// Read-only property for javascript
        /// </summary>
        [JsonProperty]
        public string FullName
        {
            get
            {
                if (Address !=null && !string.IsNullOrEmpty(Address.Name))
                {
                    if (string.IsNullOrEmpty(Company))
                    {
						return Address.Name.EndsWith(Address.Surname??"") ? Address.Name :Address.Name + " " + Address.Surname;
					}
                    else
                    {
                        return Address.Name.EndsWith(Address.Surname ?? "") ? Address.Name + ", " + Company : Address.Name + " " + Address.Surname + ", " + Company;
                    }
                }

                return "";
            }
        }

        /// <summary>
        /// Called by the serializer after fields are populated. It restores the lazy helpers and
        /// fills PayState only if the data did not contain one.
        /// </summary>
        [OnDeserialized]
        public void OnDeserialize(StreamingContext context)
        {
            init();
        }

        /// <summary>
        /// The billing address is always saved, even when it is blank. The delivery address is
        /// skipped only when it is missing, or when it is both dummy and empty; a dummy address
        /// that has data, or a real address, is saved. Both address saves happen before base.Save
        /// persists the order.
        /// </summary>
        public override void Save()
        {
            //Save address
            address.Save(this);
            //Empty delivery address is not necessary to safe
            var dAddress = deliveryAddress.GetValue(this);
            if (dAddress != null && (!dAddress.IsDummy || !dAddress.IsEmpty))
            {
                deliveryAddress.Save(this);
            }
            base.Save();
        }

        #region Getter methods for services
        /// <summary>
        /// Assigned in init together with the other lazy helpers, so it is never null after
        /// construction or deserialization.
        /// </summary>
        private LazyGet<ShopConfig, Order> getConfig;
        /// <summary>
        /// Virtual, so a subclass can supply the config another way. It delegates to the lazy
        /// getter built in init.
        /// </summary>
        public virtual ShopConfig GetConfig()
        {
            return getConfig.GetValue(this);
        }


        #endregion

        /// <summary>
        /// Values are persisted as integers in the "PayState" field, so changing a number changes
        /// the meaning of stored orders. The gaps leave room between states, and 0 is not a member.
        /// </summary>
        public enum PayStateEnum
        {
            Nova_objednavka = 10,
            Cekame_na_platbu = 20,
            Zaplacena = 30,
            Platba_zrusena = 50
        }
    }
}
