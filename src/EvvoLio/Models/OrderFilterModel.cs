/*
 * Filter form for orders by a date range and an order state. The dates use the "Date" editor in
 * dd.MM.yyyy format, and the state is picked from a drop-down filled by OrderStateSource.
 */
using Elvavex;
using Elvavex.Cms.Config;
using Elvavex.Models;
using Elvavex.Models.DataSources;
using Elvavex.Models.Metadata;
using EvvoLio.Models.Contents;
using Kooboo.Web.Mvc;
using Kooboo.Web.Mvc.Paging;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace EvvoLio.Models {
    public class OrderFilterModel {

        [UIHint("Date")]
        [DataType(DataType.Date, ErrorMessage = "Neplatný formát datumu.")]
        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy}", ApplyFormatInEditMode = true)]
        public DateTime? DatumOd { get; set; }

        [UIHint("Date")]
        [DataType(DataType.Date, ErrorMessage = "Neplatný formát datumu.")]
        [DisplayFormat(DataFormatString = "{0:dd.MM.yyyy}", ApplyFormatInEditMode = true)]
        public DateTime? DatumDo { get; set; }

        /// <summary>
        /// Keeps the chosen drop-down value as a string.
        /// </summary>
        [UIHint("DropDownList")]
        [Kooboo.Web.Mvc.DataSource(typeof(OrderStateSource))]
        [FieldDisplay(Name = "Stav objednávky")]
        [Display(Name = "Stav objednávky")]
        public string OrderState { get; set; }
    }
}
