/*
 * Distinguishes prices measured by amount from those measured by weight.
 */
namespace EvvoLio.Models
{
    public enum PriceAmountType
    {
        Amount = 1,
        Weight = 2
    }
}
