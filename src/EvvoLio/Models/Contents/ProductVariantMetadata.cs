/*
 * Shows a variant's Availability as a drop-down whose options come from AvailabilityEnum. Each
 * stored integer, from -1 to 60, is paired with a label.
 */
using EvvoLio.Models.Contents;
using Elvavex.Models.DataSources;
using Elvavex.Models.Metadata;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace EvvoLio.Models.Contents
{
    public class ProductVariantMetadata
    {
        [FieldDisplay(ControlType = "Dynamic")]
        [UIHint("DropDownList")]
        [Display(Name = "Dostupnost", GroupName = "", Order = 10000)]
        [EnumDatasource(typeof(ProductVariant.AvailabilityEnum), "-1=Nevybráno;0=Skladem;3=Do tří dnů;7=Do týdne;14= Do dvou týdnů;30=Do měsíce;32=Více jak měsíc;60=Na dotaz;")]
        public int? Availability { get; set; }
    }
}
