/*
 * Shows a barcode for recovering an order, given its id and the SmartException that triggered it.
 */
namespace Shared
{
    public interface ISmartAlertDialog
    {
        void ShowBarcodeForOrderRecovery(long orderId, SmartException e);
    }
}
