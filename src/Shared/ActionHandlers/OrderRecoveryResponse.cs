/*
 * Response body for order recovery, wrapping the recovered order.
 */
namespace Shared
{
    public class OrderRecoveryResponse: BaseResponse
    {
        public SmartOrder order;

        public OrderRecoveryResponse(SmartOrder order)
        {
            this.order = order;
        }
    }
}
