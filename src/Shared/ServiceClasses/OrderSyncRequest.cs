/*
 * Sync request carrying the active order's id and its scanned item list.
 */
using System.Collections.Generic;

namespace Shared{
	public class OrderSyncRequest: BaseOrderRequest
	{
		public List<ScannedItem> scannedItems;
		public OrderSyncRequest()
		{
			scannedItems = AppManager.instance.activeOrder.items;
		}
	}
}
