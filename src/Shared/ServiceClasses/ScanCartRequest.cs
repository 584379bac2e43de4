/*
 * Cart scan request that, unlike order requests, accepts having no active order and sends a null
 * order id; it still needs a signed-in app user.
 */
namespace Shared{
	public class ScanCartRequest
    {
		public long? orderId;
		public long appUserId;
		public string cartBarcode;
		public ScanCartAction action;
		public ScanCartRequest(string cartBarcode, ScanCartAction action)
        {
            this.orderId = AppManager.instance.activeOrder?.id;
			this.appUserId = AppManager.instance.appUser.id;
			this.cartBarcode = cartBarcode;
			this.action = action;
		}
	}
}
