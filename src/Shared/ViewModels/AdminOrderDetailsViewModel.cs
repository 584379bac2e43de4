
/*
 * Admin order-details screen model, which subscribes to no messenger events.
 */
namespace Shared
{
    public class AdminOrderDetailsViewModel : AdminMenuViewModel
    {
        public override void SubscribeMessenger()
        {
            
        }
    }
}
