/*
 * Holds one quick-search hit built by StoreService.QuickFind: an HTML label, product and variant
 * ids, stock, image and price.
 */
namespace EvvoLio.Models
{
	public class QuickFindResult
	{
		public string label { get; set; }
		public string productUUID { get; set; }
		public string variantUUID { get; set; }
		public decimal? amount { get; set; }
		public string image { get; set; }
		public decimal? price { get; set; }
	}
}
