/*
 * Contract for a list of product and variant pairs, tied to a content repository and a cookie
 * string.
 */
using Kooboo.CMS.Content.Models;

namespace EvvoLio.Models
{
    public interface IProductListModel
    {
        ProductListItem Add(string productUUID, string variantUUID);
        System.Collections.Generic.IEnumerable<ProductListItem> GetItems();
        string RepositoryName { get; set; }
        Repository DataRepository { get; set; }
        string CookieString { get; set; }
    }
}
