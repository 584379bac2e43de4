/*
 * Action handler initialized with a view model, order id, app user id, and silent, false by
 * default.
 */
namespace Shared
{
    public interface IOrderRecoveryActionHandler : IActionHandlerBase
    {
        void Initialize(BaseViewModel viewModel, long orderId, long appUserId, bool silent = false);
    }
}
