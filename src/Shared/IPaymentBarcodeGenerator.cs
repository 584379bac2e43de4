/*
 * Produces an Android Bitmap of a barcode, taking no arguments.
 */
using Android.Graphics;

namespace Shared
{
    public interface IPaymentBarcodeGenerator
    {
        Bitmap GenerateBarcode();
    }
}
