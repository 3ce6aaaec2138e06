/*
 * Site shop settings persisted as a data contract, plus payment and delivery definitions that are
 * loaded from an order XML file instead of being serialized. The site constructor runs init, which
 * sets defaults (order numbering, VAT, product labels, three order states, a repository) and
 * imports the XML. After deserialization, OnDeserialize replaces null collections and reruns the
 * import. importDefinitions reads payments first because each DeliveryPayment under a delivery
 * looks up its payment by id, and each DeliveryPayment then collects its DeliveryPrice bands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Elvavex.Cms.Config;
using Elvavex.Models.Contents;
using System.Web.Mvc;
using Kooboo.Web.Mvc;
using System.ComponentModel.DataAnnotations;
using Kooboo.CMS.Common;
using System.Xml.Linq;
using System.IO;
using Kooboo.CMS.Common.Runtime.Dependency;

namespace EvvoLio.Cms.Config
{
    [DataContract]
    [Dependency(typeof(ShopConfig), ComponentLifeStyle.Singleton, Order=1)]
    public partial class ShopConfig : ConfigBase
    {
        /// <summary>
        /// Unlike the parameterless constructor, this one calls init, so a config created for a
        /// site starts with defaults and imported definitions.
        /// </summary>
        public ShopConfig(Kooboo.CMS.Sites.Models.Site site, string name) : base(site, name)
        {
            this.init(); 
        }

        /// <summary>
        /// Sets no defaults here, and deliveries and payments stay null until OnDeserialize runs.
        /// </summary>
        public ShopConfig() : base() 
        { }


        /// <summary>
        /// Registers the type with XmlConfig.KnownTypes once per application domain, and the
        /// Contains check prevents a duplicate entry.
        /// </summary>
        static ShopConfig()
        {
            var t = typeof(ShopConfig);
            if (!XmlConfig.KnownTypes.Contains(t)) XmlConfig.KnownTypes.Add(t);
        }

        protected void init() 
        {
            OrderNumberLength = 4;
            // In .NET composite formatting, {0:yyyy} renders a date argument as its four-digit
            // year.
            OrderNumberPrefix = "{0:yyyy}";
            OrderNumberSuffix = "";
            DefaultVatRate = 0.21;
            ProductActions = "Domů|Akce|Sleva|Doprava zdarma|Výprodej".Split('|').ToList();
            this.AfterSaveOrderUrl = "/objednavka-dokoncena?orderUUID={UUID}";
            this.InvoiceDeliveryText = "Dopravné a balné";
            this.PriceType = PriceType.PriceWithVat;
            this.VariantType = ShopVariantType.Variants;
            this.AvailabilityType = AvailabilityType.ByAmount;

            this.importDefinitions();

            // Three default states with the codes New, Completed and Canceled, which are the codes
            // GetOrderState looks up.
            var orderStates = new List<OrderState>();
            orderStates.Add(new OrderState() { Title = "Nová objednávka", UUID = "New" });
            orderStates.Add(new OrderState() { Title = "Dokončená", UUID = "Completed" });
            orderStates.Add(new OrderState() { Title = "Zrušená", UUID = "Canceled" });
            OrderStates = orderStates;

            CustomSettings = new Dictionary<string, object>();

            // Picks the first returned repository whose name is not "account". If none qualifies,
            // Repository keeps its current value.
            var rep = Kooboo.CMS.Content.Services.ServiceFactory.RepositoryManager.All().FirstOrDefault(it => it.Name != "account");
            if (rep != null) this.Repository = rep.Name;

            if (this.Currencies == null) this.Currencies = new List<FrontCurrency>();
        }

        /// <summary>
        /// These public fields have no DataMember, so they are never serialized. importDefinitions
        /// rebuilds them from the XML file.
        /// </summary>
        public Dictionary<string, DeliveryDefinition> deliveries = null;
        public Dictionary<string, PaymentDefinition> payments = null;

        /// <summary>
        /// DataContract deserialization bypasses constructors, so init never runs for a loaded
        /// config. This hook puts empty collections in place of missing ones, and because
        /// deliveries is never serialized, it reloads the XML definitions. Scalar defaults such as
        /// OrderNumberLength are not restored here.
        /// </summary>
        [OnDeserialized]
        public void OnDeserialize(StreamingContext context)
        {
            if (this.OrderStates == null) OrderStates = new List<OrderState>();
            if (this.ProductActions == null) ProductActions = new List<string>();
            if (this.deliveries == null) importDefinitions();
            if (String.IsNullOrEmpty(this.InvoiceDeliveryText)) this.InvoiceDeliveryText = "Dopravné a balné";
            if (this.CustomSettings == null) CustomSettings = new Dictionary<string, object>();
            if (this.Currencies == null) this.Currencies = new List<FrontCurrency>();
        }

        [DataMember(Order = 1)]
        [UIHint("Float")]
        [Display(Name="Hlavní sazba DPH")]
        public double DefaultVatRate { get; set; }

        [DataMember]
        [UIHint("DropDownList")]
        [EnumDataType(typeof(PriceType))]
        public PriceType PriceType { get; set; }

        [DataMember(Order = 2)]
        [UIHint("List")]
        [Display(Name = "Štítky")]
        public List<string> ProductActions { get; set; }

        /// <summary>
        /// Both dictionaries are replaced first, so a missing file leaves them empty rather than
        /// null or still holding old entries.
        /// </summary>
        private void importDefinitions()
        {
            this.payments = new Dictionary<string, PaymentDefinition>();
            this.deliveries = new Dictionary<string, DeliveryDefinition>();

            // Looks for a site-specific order-<site full name>.xml first and falls back to
            // order.xml. If neither exists, no definitions are loaded.
            string file = Kooboo.Settings.GetConfigFile(System.StringHelper.FormatWith("order-{0}.xml", Site.FullName));
            if (!File.Exists(file)) file = Kooboo.Settings.GetConfigFile("order.xml");
            if (!File.Exists(file)) return;

            XDocument doc = XDocument.Load(file);
            // Descendants matches Payment elements at any depth. Payments are parsed before
            // deliveries because DeliveryPayment resolves its payment from this dictionary, and a
            // repeated Id makes Dictionary.Add throw.
            foreach (var e in doc.Descendants("Payment"))
            {
                var p = new PaymentDefinition(e);
                this.payments.Add(p.Id.ToString(), p);
            }

            foreach (var e in doc.Descendants("Delivery"))
            {
                var d = new DeliveryDefinition(e);

                this.deliveries.Add(d.Id.ToString(), d);

                // Only DeliveryPayment elements inside this delivery are read. A Payment value
                // with no matching payment Id throws KeyNotFoundException, and listing the same
                // payment twice under one delivery makes Add throw.
                foreach (var dpe in e.Descendants("DeliveryPayment"))
                {
                    var dp = new DeliveryPayment(dpe, d, payments);
                    d.Payments.Add(dp.Payment.Id.ToString(), dp);
                    foreach (var priceElement in dpe.Descendants("DeliveryPrice"))
                    {
                        dp.Prices.Add(new DeliveryPrice(priceElement));
                    }
                }
            }
        }

        [DataMember]
        [UIHint("ListOfObjects")]
        public List<OrderState> OrderStates { get; set; }

        [DataMember]
        public string InvoiceDeliveryText { get; set; }

        [DataMember]
        public string InvoiceCompany { get; set; }

        [DataMember]
        [DataType(DataType.MultilineText)]
        public string InvoiceAddress { get; set; }

        [DataMember]
        public string InvoiceIC { get; set; }

        [DataMember]
        public string InvoiceDIC { get; set; }

        [DataMember]
        public string InvoiceUrl { get; set; }

        [DataMember]
        public string InvoiceBankAccount { get; set; }

        [DataMember]
        public string InvoiceBank { get; set; }

        [DataMember]
        public string InvoiceLogo { get; set; }

        [DataMember]
        [DataType(DataType.MultilineText)]
        public string InvoiceFooter { get; set; }

        /// <summary>
        /// Returns null when no logo is configured; otherwise the stored value is resolved through
        /// GetFileName.
        /// </summary>
        public string GetInvoiceLogoFullPath()
        {
            if (String.IsNullOrEmpty(this.InvoiceLogo)) return null;
            return base.GetFileName(this.InvoiceLogo);
        }

        /// <summary>
        /// One delivery method parsed from a Delivery element. importDefinitions fills Payments
        /// afterwards, keyed by payment id.
        /// </summary>
        public class DeliveryDefinition
        {
            public int Id { get; set; }
            public string Title { get; set; }
            public string Description { get; set; }
            public int DefaultPayment { get; set; }
            public double ZeroPriceLimit { get; set; }
            public int Order { get; set; }
            public bool Allowed { get; set; }
            public double BasePrice { get; set; }

            public Dictionary<string, DeliveryPayment> Payments = new Dictionary<string, DeliveryPayment>();

            public DeliveryDefinition(XElement e)
            {
                // Id and Title are required: a missing attribute throws NullReferenceException,
                // and a non-numeric Id throws FormatException.
                this.Id = Convert.ToInt32(e.Attribute("Id").Value);
                this.Title = e.Attribute("Title").Value;
                this.Description = e.Attribute("Description") != null ? e.Attribute("Description").Value : "";
                // A missing or empty DefaultPayment becomes -1.
                if (e.Attribute("DefaultPayment") != null && !String.IsNullOrEmpty(e.Attribute("DefaultPayment").Value))
                    this.DefaultPayment = Convert.ToInt32(e.Attribute("DefaultPayment").Value);
                else
                    this.DefaultPayment = -1;

                this.ZeroPriceLimit = 0;
                // Numbers are parsed with the current culture's format, and without the attribute
                // the limit stays 0.
                if (e.Attribute("ZeroPriceLimit") != null)
                    this.ZeroPriceLimit = Convert.ToDouble(e.Attribute("ZeroPriceLimit").Value);

                // Order falls back to Id, so a delivery with Id 3 and no Order attribute gets
                // Order 3.
                if (e.Attribute("Order") != null)
                    this.Order = Convert.ToInt32(e.Attribute("Order").Value);
                else
                    this.Order = this.Id;

                // A missing attribute means allowed. A present value must parse as true or false,
                // case-insensitive, or Boolean.Parse throws.
                this.Allowed = e.Attribute("Allowed") == null || Boolean.Parse(e.Attribute("Allowed").Value);

                // Without BasePrice the value stays 0, which makes DeliveryPayment assign the
                // whole price to the payment part.
                if (e.Attribute("BasePrice") != null)
                    this.BasePrice = Convert.ToDouble(e.Attribute("BasePrice").Value);
            }
        }

        /// <summary>
        /// One payment method parsed from a Payment element, using the same Id, Order and Allowed
        /// rules as a delivery.
        /// </summary>
        public class PaymentDefinition
        {
            public int Id { get; set; }
            public string Title { get; set; }
            public string Description { get; set; }
            public int Order { get; set; }
            public bool Allowed { get; set; }
            public PaymentDefinition(XElement e)
            {
                try
                {
                    this.Id = Convert.ToInt32(e.Attribute("Id").Value);
                    this.Title = e.Attribute("Title").Value;
                    this.Description = "";
                    if (e.Attribute("Description") != null)
                        this.Description = e.Attribute("Description").Value;

                    if (e.Attribute("Order") != null)
                        this.Order = Convert.ToInt32(e.Attribute("Order").Value);
                    else
                        this.Order = this.Id;

                    this.Allowed = e.Attribute("Allowed") == null || Boolean.Parse(e.Attribute("Allowed").Value);
                }
                catch (Exception ex)
                {
                    // Any parse failure is rethrown with the element's XML and the type name,
                    // keeping the original exception as the inner exception.
                    throw new Exception(string.Format("Chyba formátu '{0}' pro {1}", e.ToString(), this.GetType().Name), ex);
                }
            }
        }

        /// <summary>
        /// Price of one payment option under one delivery, split into a delivery part and a payment
        /// part, with optional price bands.
        /// </summary>
        public class DeliveryPayment
        {
            public double DeliveryPrice { get; set; }
            public double PaymentPrice { get; set; }
            public PaymentDefinition Payment { get; set; }
            public DeliveryDefinition Delivery { get; set; }
            public bool Global { get; set; }
            public List<DeliveryPrice> Prices = new List<DeliveryPrice>();

            public DeliveryPayment(XElement e, DeliveryDefinition delivery, Dictionary<string, PaymentDefinition> payments)
            {
                // The Price and Payment attributes are required, and Payment must equal a payment
                // Id as text.
                double orgPrice = Convert.ToDouble(e.Attribute("Price").Value);

                this.Payment = payments[e.Attribute("Payment").Value];
                this.Delivery = delivery;

                // With BasePrice 100 and Price 130, DeliveryPrice is 100 and PaymentPrice is 30.
                // With BasePrice 0, the whole 130 goes to PaymentPrice. A Price below BasePrice
                // gives a negative PaymentPrice.
                if (delivery.BasePrice > 0)
                {
                    this.DeliveryPrice = delivery.BasePrice;
                    this.PaymentPrice = orgPrice - delivery.BasePrice;
                }
                else
                {
                    this.PaymentPrice = orgPrice;
                    this.DeliveryPrice = 0;
                }

                if (e.Attribute("Global") != null)
                    this.Global = Convert.ToBoolean(e.Attribute("Global").Value);
                else
                    this.Global = true;
            }
        }

        /// <summary>
        /// A price band read from a DeliveryPrice element. From defaults to 0 and To defaults to
        /// Double.MaxValue, so omitting both covers every total from 0 upward. Price is required.
        /// </summary>
        public class DeliveryPrice
        {
            public double TotalPriceFrom { get; set; }
            public double TotalPriceTo { get; set; }
            public double Price { get; set; }

            public DeliveryPrice(XElement e)
            {
                if (e.Attribute("From") != null)
                    this.TotalPriceFrom = Convert.ToDouble(e.Attribute("From").Value);
                else
                    this.TotalPriceFrom = 0;

                if (e.Attribute("To") != null)
                    this.TotalPriceTo = Convert.ToDouble(e.Attribute("To").Value);
                else
                    this.TotalPriceTo = Double.MaxValue;
                this.Price = Convert.ToDouble(e.Attribute("Price").Value);
            }
        }
    }
}
