/*
 * Contract for a VAT-bearing price: gross, net, rate, rounding digits and target object.
 */
namespace EvvoLio.Models.Contents
{
    public interface IVatPrice
    {
        decimal PriceWithVat { get; set; }
        decimal VatRate { get; set; }
        decimal PriceWithoutVat { get; set; }
        int DecimalPoints { get; set; }
        object GetTarget();
    }
}
