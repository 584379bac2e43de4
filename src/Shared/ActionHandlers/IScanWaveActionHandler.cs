/*
 * Action handler initialized with a view model, order id, wave barcode, cart number and an
 * optional silent flag.
 */
namespace Shared
{
    public interface IScanWaveActionHandler : IActionHandlerBase
    {
        void Initialize(BaseViewModel viewModel, long orderId, string waveBarcode, int cartNumber, bool silent = false);
    }
}
