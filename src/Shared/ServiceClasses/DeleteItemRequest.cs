/*
 * Request to delete an item by barcode from the active order, with the quantity defaulting to one.
 */
namespace Shared{
	public class DeleteItemRequest : BaseOrderRequest
	{
		public string barcode;
		public int? quantity;


		public bool? removeAll;

		public DeleteItemRequest(string barcode, int quantity = 1)
		{
			this.barcode = barcode;
			this.quantity = quantity;
		}

		public DeleteItemRequest(string barcode, bool removeAll, int quantity =1)
		{
			this.barcode = barcode;
			this.quantity = quantity;
			this.removeAll = removeAll;
			// Remove-all clears the quantity, so (code, true, 5) leaves quantity null and
			// removeAll true.
			if (removeAll)
			{
				this.quantity = null;
			}
		}

	}
}
