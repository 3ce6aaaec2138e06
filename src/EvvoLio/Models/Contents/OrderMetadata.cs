/*
 * Declares how order fields appear in the back-office form and grid: labels, order, hidden or
 * read-only fields, and drop-down data sources. OrderGridRenderer turns stored values of selected
 * columns into readable text, such as names, state titles and delivery or payment titles, before
 * passing them to the common column renderer.
 */
using EvvoLio.Models.Contents;
using EvvoLio.Services;
using Elvavex.Helpers;
using Elvavex.Models.Contents;
using Elvavex.Models.DataSources;
using Elvavex.Models.Metadata;
using GridMvc.DataAnnotations;
using Kooboo.CMS.Common.Runtime.Dependency;
using Kooboo.CMS.Content.Models;
using Kooboo.CMS.Content.Query;
using Kooboo.CMS.Web.Grid2;
using Kooboo.Globalization;
using Kooboo.Web.Mvc;
using Kooboo.Web.Mvc.Grid2.Design;
using Kooboo.Web.Url;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace EvvoLio.Models.Contents
{
    public class OrderMetadata
    {
        /// <summary>
        /// Kept in the form as a hidden control, so its value survives editing without being shown.
        /// </summary>
        [FieldDisplay(ControlType = "Hidden")]
        public string ConfigUUID { get; set; }

        [FieldDisplay(Name = "Číslo", Editable = false)]
        public string Number { get; set; }

        [FieldDisplay(Name = "Datum")]
        public DateTime? Date { get; set; }

        /// <summary>
        /// Get-only, so the grid value comes from the renderer, which reads the order's FullName.
        /// </summary>
        [FieldDisplay(Name = "Jméno", ShowInGrid = true, Order = 5, GridRenderType = typeof(OrderGridRenderer))]
        public string FullName { get; }

        [FieldDisplay(Name = "E-mail", ShowInGrid = true, Order = 6)]
        public string Email { get; set; }

        [FieldDisplay(Name = "Cena", ShowInGrid = true, Order = 7)]
        public decimal? PriceTotal { get; set; }

        [FieldDisplay(Name = "Stav objednávky", Order = 10, ShowInGrid = true, GridRenderType = typeof(OrderGridRenderer))]
        public string OrderState { get; set; }

        /// <summary>
        /// The drop-down options come from the "PayState" field of the "Order" schema. In the grid,
        /// the renderer maps the stored number to a text.
        /// </summary>
        [FieldDisplay(Name = "Stav platby", GridRenderType = typeof(OrderGridRenderer))]
        [UIHint("DropDownList")]
        [DataSourceWithParams(typeof(SchemaFieldDatasource), null, "Order", "PayState")]
        public int? PayState { get; set; }


        /// <summary>
        /// Stored as an id. The grid shows the order's DeliveryTitle instead through the renderer.
        /// </summary>
        [FieldDisplay(Name = "Doprava", ShowInGrid = true, ControlType = "Dynamic", GridRenderType = typeof(OrderGridRenderer))]
        [UIHint("DropDownList")]
        [DataSource(typeof(DeliverySource))]
        public int? DeliveryId { get; set; }

        [FieldDisplay(Name = "Platba", ShowInGrid = true, ControlType = "Dynamic", GridRenderType = typeof(OrderGridRenderer))]
        [UIHint("DropDownList")]
        [DataSource(typeof(PaymentSource))]
        public int? PaymentId { get; set; }

        [UIHint("MultiFiles")]
        public string Documents { get; set; }

        [FieldDisplay(ShowInGrid = false)]
        public bool Published { get; set; }

        [FieldDisplay(ShowInGrid = false)]
        public DateTime UtcCreationDate { get; set; }
    }

    public class OrderGridRenderer : IGridColumnRenderer
    {
        /// <summary>
        /// Casts the content to Order and matches the property name case-insensitively. For the
        /// listed columns it replaces the raw value with display text, and any other column passes
        /// its value through unchanged.
        /// </summary>
        public virtual IHtmlString RenderValue(TextContent content, object value, string propertyName)
        {
            var order = content.CastTo<Order>();
            string html = null;
            switch (propertyName.ToLower())
            {
                case "fullname":
                    value = order.FullName;
                    break;
                case "orderstate":
                    // When the order service finds no state, the raw stored value is rendered
                    // instead of a title.
                    var state = ServiceFactory.OrderService.GetOrderState(order);
                    if (state != null)
                        value = state.Title;
                    break;
                case "deliveryid":
                    value = order.DeliveryTitle;
                    break;
                case "paymentid":
                    value = order.PaymentTitle;
                    break;
                case "paystate":
                    // A missing PayState falls back to 10. Only 20, 30 and 50 have texts, so 10 or
                    // any other value shows "-".
                    switch (content.GetValue<int>("PayState", (int)Order.PayStateEnum.Nova_objednavka))
                    {
                        case (int)Order.PayStateEnum.Cekame_na_platbu:
                            value = "Čekáme na platbu";
                            break;
                        case (int)Order.PayStateEnum.Zaplacena:
                            value = "Zaplaceno";
                            break;
                        case (int)Order.PayStateEnum.Platba_zrusena:
                            value = "Platba zrušena";
                            break;
                        default:
                            value = "-";
                            break;
                    }
                    break;
                default:
                    break;
            }
            if (html != null)
                return new HtmlString(html);
            // Every column, converted or not, ends in the shared column renderer, which receives
            // the property name with the value.
            return ElvavexGridForm.RenderColumnValue(value, propertyName);
        }
    }
}
