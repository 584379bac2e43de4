/*
 * Base for order requests; the constructor reads the active order's id, so an active order must
 * exist at construction.
 */
namespace Shared{
	public abstract class BaseOrderRequest{
		
		public long orderId;
		public BaseOrderRequest(){
			orderId = AppManager.instance.activeOrder.id;
		}
	}
}
