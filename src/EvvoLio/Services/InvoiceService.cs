using Kooboo.CMS.Common.Runtime.Dependency;

namespace EvvoLio.Services
{
    /// <summary>
    /// Invoices of orders.
    /// </summary>
    [Dependency(typeof(InvoiceService), ComponentLifeStyle.Singleton, Order = 1)]
    public class InvoiceService
    {
    }
}
