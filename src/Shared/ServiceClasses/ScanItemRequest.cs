/*
 * Request to scan a barcode into the active order, with the quantity defaulting to one.
 */
namespace Shared{
	public class ScanItemRequest : BaseOrderRequest
	{
		public string barcode;
		public int quantity;
		public ScanItemRequest(string barcode, int quantity = 1)
		{
			this.barcode = barcode;
			this.quantity = quantity;
		}
	}
}
