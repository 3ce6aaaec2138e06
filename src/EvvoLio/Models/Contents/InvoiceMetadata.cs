/*
 * Declares edit hints for invoice dates: all three use the "Date" editor, and PurgeDate is also
 * shown as dd.MM.yyyy, including in edit mode.
 */
using EvvoLio.Models.Contents;
using Elvavex.Models.DataSources;
using Elvavex.Models.Metadata;
using Kooboo.CMS.Common.Runtime.Dependency;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace EvvoLio.Models.Contents
{
    public class InvoiceMetadata
    {
        [UIHint("Date")]
        public DateTime Date { get; set; }

        [UIHint("Date")]
        public DateTime TaxDate { get; set; }

        [UIHint("Date")]
        [DisplayFormat(DataFormatString = "dd.MM.yyyy", ApplyFormatInEditMode = true)]
        public DateTime PurgeDate { get; set; }
    }
}
