/*
 * Wraps one CMS content item of the "Invoice" schema and exposes its fields as typed properties.
 * Each property reads and writes a named field through GetValue and SetValue. Every constructor
 * runs init first, which creates four relation helpers: one for the linked order, one for the
 * parent invoice, one for invoices keyed on ParentUUID and one for the invoice's items. The Order,
 * ParentInvoice, RelatedInvoices and Items properties only pass this instance to those helpers.
 * Type is stored as an int and is also offered as TypeEnum and as its name, and ItemsFolderName
 * builds the items folder from this invoice's folder.
 */
#region usings

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Kooboo.CMS.Common.Runtime.Dependency;
using Elvavex.Models;
using Kooboo.CMS.Content.Models;
using Elvavex.Utils;
using Elvavex.Models.Metadata;
using Elvavex.Helpers;
using Elvavex.Models.Contents;
using Elvavex.Services;
using GridMvc.DataAnnotations;
using Kooboo.Web.Mvc.Grid2;
using Kooboo.Web;
using Kooboo.CMS.Sites.Models;

#endregion

namespace EvvoLio.Models.Contents
{
    #region Invoice
    
    /// <summary>
    /// Registered as an ElvavexContentWrapper under the key "Invoice", which is the same schema
    /// name the constructor passes to the base class.
    /// </summary>
    [Dependency(typeof(ElvavexContentWrapper), ComponentLifeStyle.Transient, Key = "Invoice", Order = 1)]
    [DataContract]
    [SchemaDisplay("Invoice")]
    [MetadataType(typeof(InvoiceMetadata))]
    [Kooboo.Web.Mvc.Grid2.Design.Grid(Checkable = true, IdProperty = "UUID")]
    public class Invoice : ElvavexContentWrapper
    {       
        
        #region Fields

        /// <summary>
        /// Resolves the InvoiceItem entries belonging to this invoice, matched on each item's
        /// InvoiceUUID.
        /// </summary>
        private LazySlaves<InvoiceItem, Invoice> invoiceItems;
        /// <summary>
        /// Resolves the single Order named by this invoice's OrderUUID.
        /// </summary>
        private LazyLink<Order, Invoice> order;
        /// <summary>
        /// ParentInvoice and RelatedInvoices both use ParentUUID. This one follows it as a link
        /// from this invoice.
        /// </summary>
        private LazyLink<Invoice, Invoice> parentInvoice;
        /// <summary>
        /// Built as a slave collection over the ParentUUID key, the same field the parent link
        /// uses.
        /// </summary>
        private LazySlaves<Invoice, Invoice> relatedInvoices;

        #endregion

        #region Constructors

        /// <summary>
        /// Passes the schema name to the base class and creates the relation helpers, so every
        /// relation property works right after construction.
        /// </summary>
        public Invoice() : base("Invoice")
        {
            init();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the helpers exist before the repository is
        /// stored.
        /// </summary>
        public Invoice(Kooboo.CMS.Content.Models.Repository repo)
            :this()
        {
            this.repository = repo;
        }

        /// <summary>
        /// The repository is optional. When it is omitted, null is stored, the same as never
        /// setting it.
        /// </summary>
        public Invoice(string folderName, Kooboo.CMS.Content.Models.Repository repo = null)
            : this()
        {
            this.FolderName = folderName;
            this.repository = repo;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only creates the helpers with their key selectors. No related content is read here.
        /// </summary>
        private void init()
        {
            invoiceItems = new LazySlaves<InvoiceItem, Invoice>(par => par.InvoiceUUID);
            order = new LazyLink<Order, Invoice>(it => it.OrderUUID);
            parentInvoice = new LazyLink<Invoice, Invoice>(it => it.ParentUUID);
            relatedInvoices = new LazySlaves<Invoice, Invoice>(it => it.ParentUUID);
        }

        #endregion

        #region Properties
        
        /// <summary>
        /// Each stored property follows the same pattern: the string passed to GetValue and
        /// SetValue must match the schema field name, and a missing field reads as null.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Číslo dokladu
        /// </summary>
        [Display(Name = "Číslo dokladu", Order = 10, GroupName = "")]
        [GridColumn(Title = "Číslo dokladu", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string Number
        {
            get { return this.GetValue<string>("Number", null); }
            set { this.SetValue("Number", value); }
        }

        [DataMember]
        /// <summary>
        /// Variabilní symbol
        /// </summary>
        [Display(Name = "Variabilní symbol", Order = 20, GroupName = "")]
        [GridColumn(Title = "Variabilní symbol", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string VariableSymbol
        {
            get { return this.GetValue<string>("VariableSymbol", null); }
            set { this.SetValue("VariableSymbol", value); }
        }

        [DataMember]
        /// <summary>
        /// Datum vystavení
        /// </summary>
        [Display(Name = "Datum vystavení", Order = 30, GroupName = "")]
        [GridColumn(Title = "Datum vystavení", FilterEnabled = true, FilterWidgetType = "DateTimeFilterWidget")]
        public virtual DateTime? Date
        {
            get { return this.GetValue<DateTime?>("Date", null); }
            set { this.SetValue("Date", value); }
        }

        [DataMember]
        /// <summary>
        /// Datum splatnosti
        /// </summary>
        [Display(Name = "Datum splatnosti", Order = 40, GroupName = "")]
        [GridColumn(Title = "Datum splatnosti", FilterEnabled = true, FilterWidgetType = "DateTimeFilterWidget")]
        public virtual DateTime? PurgeDate
        {
            get { return this.GetValue<DateTime?>("PurgeDate", null); }
            set { this.SetValue("PurgeDate", value); }
        }

        [DataMember]
        /// <summary>
        /// DUZP
        /// </summary>
        [Display(Name = "DUZP", Order = 50, GroupName = "")]
        [GridColumn(Title = "DUZP", FilterEnabled = true, FilterWidgetType = "DateTimeFilterWidget")]
        public virtual DateTime? TaxDate
        {
            get { return this.GetValue<DateTime?>("TaxDate", null); }
            set { this.SetValue("TaxDate", value); }
        }

        [DataMember]
        /// <summary>
        /// Datum zaplacení
        /// </summary>
        [Display(Name = "Datum zaplacení", Order = 60, GroupName = "")]
        [GridColumn(Title = "Datum zaplacení", FilterEnabled = true, FilterWidgetType = "DateTimeFilterWidget")]
        public virtual DateTime? PayDate
        {
            get { return this.GetValue<DateTime?>("PayDate", null); }
            set { this.SetValue("PayDate", value); }
        }

        [DataMember]
        /// <summary>
        /// Text dokladu
        /// </summary>
        [Display(Name = "Text dokladu", Order = 70, GroupName = "")]
        [GridColumn(Title = "Text dokladu", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string Text
        {
            get { return this.GetValue<string>("Text", null); }
            set { this.SetValue("Text", value); }
        }

        [DataMember]
        /// <summary>
        /// Celková cena
        /// </summary>
        [Display(Name = "Celková cena", Order = 80, GroupName = "")]
        [GridColumn(Title = "Celková cena", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
        public virtual decimal? PriceTotal
        {
            get { return this.GetValue<decimal?>("PriceTotal", null); }
            set { this.SetValue("PriceTotal", value); }
        }

        [DataMember]
        /// <summary>
        /// Poznámka
        /// </summary>
        [Display(Name = "Poznámka", Order = 90, GroupName = "")]
        [GridColumn(Title = "Poznámka", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string Note
        {
            get { return this.GetValue<string>("Note", null); }
            set { this.SetValue("Note", value); }
        }

        [DataMember]
        /// <summary>
        /// Typ dokladu
        /// </summary>
        [Display(Name = "Typ dokladu", Order = 100, GroupName = "")]
        [GridColumn(Title = "Typ dokladu", FilterEnabled = true, FilterWidgetType = "NumberFilterWidget")]
        public virtual int? Type
        {
            get { return this.GetValue<int?>("Type", null); }
            set { this.SetValue("Type", value); }
        }


        /// <summary>
        /// Typ dokladu jako enum
        /// </summary>
        [GridHiddenColumn]
        public virtual TypeEnum TypeEnumValue
        {
            // Reads the same "Type" field as the int property. An unset field gives
            // default(TypeEnum), which is 0 and matches none of the declared members. The setter
            // writes the int, so Type and TypeEnumValue always agree.
            get { return this.GetValue<TypeEnum>("Type", default(TypeEnum)); }
            set { this.SetValue("Type", (int)value); }
        }

        /// <summary>
        /// Typ dokladu jako enum
        /// </summary>
        public virtual string TypeEnumText
        {
            // Converts the stored number to its member name, so 30 gives "CreditNote". A number
            // with no member, such as 0 when the field is unset, comes out as its digits.
            get { return this.GetValue<TypeEnum>("Type", default(TypeEnum)).ToString(); }
        }


        [DataMember]
        /// <summary>
        /// Order currency
        /// </summary>
        [Display(Name = "Order currency", Order = 110, GroupName = "")]
        [GridColumn(Title = "Order currency", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string Currency
        {
            get { return this.GetValue<string>("Currency", null); }
            set { this.SetValue("Currency", value); }
        }

        [DataMember]
        /// <summary>
        /// Faktura stornována
        /// </summary>
        [Display(Name = "Faktura stornována", Order = 120, GroupName = "")]
        [GridColumn(Title = "Faktura stornována", FilterEnabled = true, FilterWidgetType = "BooleanFilterWidget")]
        public virtual bool? Storno
        {
            // Null (never set) is kept apart from an explicit false.
            get { return this.GetValue<bool?>("Storno", null); }
            set { this.SetValue("Storno", value); }
        }


        [DataMember]
        /// <summary>
        /// Objednávka
        /// </summary>
        [Display(Name = "Objednávka", Order = 160, GroupName = "")]
        [GridColumn(Title = "Objednávka", FilterEnabled = true, FilterWidgetType = "TextFilterWidget")]
        public virtual string OrderUUID
        {
            // The value the order relation helper reads to find the linked Order.
            get { return this.GetValue<string>("OrderUUID", null); }
            set { this.SetValue("OrderUUID", value); }
        }
     
        [ScriptIgnore]
        public Order Order
        {
            // Every read goes through the helper with this invoice as the owner. The setter is
            // left out, so the link is changed through OrderUUID.
            get { return this.order.GetValue(this); }
        }

        [ScriptIgnore]
        public Invoice ParentInvoice
        {
            get { return this.parentInvoice.GetValue(this); }
        }

        [ScriptIgnore]
        public IEnumerable<Invoice> RelatedInvoices
        {
            // Invoices found through the ParentUUID slave relation for this invoice.
            get { return this.relatedInvoices.GetValue(this); }
        }


        [ScriptIgnore]
        public IEnumerable<InvoiceItem> Items
        {
            get { return this.invoiceItems.GetValue(this); }
            // The assigned collection goes to the items helper. It is not written to any field of
            // this content item.
            set { this.invoiceItems.SetValue(value); }
        }

        private string itemsFolderName = null;

        public string ItemsFolderName
        {
            get
            {
                // Computed on first read and kept afterwards. With FolderName "Invoice" the result
                // is "Invoice~Items". A later change of FolderName is not picked up unless this is
                // set to null or empty, which makes the next read rebuild it.
                if (String.IsNullOrEmpty(itemsFolderName))
                    itemsFolderName = FolderName + "~" + DefaultItemsSubfolder;
                return itemsFolderName;
            }
            set
            {
                itemsFolderName = value;
            }
        }

        /// <summary>
        /// Resets the items helper so that Items is resolved again by the helper instead of
        /// returning a value from before.
        /// </summary>
        public void ReloadItems()
        {
            invoiceItems.ResetValue();
        }

        #endregion
        
        /// <summary>
        /// The suffix ItemsFolderName appends after "~" when no folder has been set explicitly.
        /// </summary>
        public const string DefaultItemsSubfolder = "Items";

        public enum TypeEnum
        {
            /// <summary>
            /// These numbers are what the int Type field stores. They are spaced by 10, and 0
            /// matches no member.
            /// </summary>
            Invoice = 10, Proforma = 20, CreditNote = 30, RepairInvoice = 40, Storno = 50
        }
    }
    #endregion
}
