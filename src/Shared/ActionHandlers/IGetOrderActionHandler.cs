/*
 * Action handler whose Initialize takes the view model, an order id and a silent flag.
 */
namespace Shared
{
    public interface IGetOrderActionHandler : IActionHandlerBase
    {
        void Initialize(BaseViewModel viewModel, long orderId, bool silent);
    }
}
