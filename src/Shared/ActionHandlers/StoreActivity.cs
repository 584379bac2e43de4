/*
 * Pairs a store with its order counter, one entry per store.
 */
namespace Shared{
	public class StoreActivity{
		public Store store { get; set; }
		public OrderCounter orderCounter { get; set; }
	}
}
