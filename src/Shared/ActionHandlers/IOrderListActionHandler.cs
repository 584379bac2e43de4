/*
 * Action handler initialized with a view model, an optional store id, a cart barcode and silent,
 * false by default.
 */
namespace Shared
{
    public interface IOrderListActionHandler : IActionHandlerBase
    {
        void Initialize(BaseViewModel viewModel, long? storeId, string cartBarcode, bool silent = false);
    }
}
