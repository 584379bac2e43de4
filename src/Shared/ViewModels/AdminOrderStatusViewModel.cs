
/*
 * Admin order-status screen model, which subscribes to no messenger events.
 */
namespace Shared
{
    public class AdminOrderStatusViewModel : AdminMenuViewModel
    {
        public override void SubscribeMessenger()
        {
        }
    }
}
