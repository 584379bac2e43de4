/*
 * Request body for order recovery, holding the order id and user id that the recovery handler
 * sends.
 */
namespace Shared
{
    public class OrderRecoveryRequest
    {
        public long orderId;
        public long appUserId;

        public OrderRecoveryRequest(long orderId, long appUserId)
        {
            this.appUserId = appUserId;
            this.orderId = orderId;
        }
    }
}
