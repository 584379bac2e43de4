/*
 * Action handler initialized with a view model, order id, wave barcode and a required silent flag.
 */
namespace Shared
{
    public interface IOrderValidateActionHandler : IActionHandlerBase
    {
        void Initialize(BaseViewModel viewModel, long orderId, string waveBarcode, bool silent);
    }
}
