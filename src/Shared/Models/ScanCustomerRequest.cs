/*
 * Order request carrying a member id together with the active order's id.
 */
namespace Shared
{
    public class ScanCustomerRequest : BaseOrderRequest
    {
        public string memberId;

        public ScanCustomerRequest(string memberId)
        {
            this.memberId = memberId;
        }
    }
}
