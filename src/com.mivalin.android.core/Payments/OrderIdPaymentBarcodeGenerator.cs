/*
 * Renders the active order's id as a CODE_128 barcode bitmap, using its plain ToString form with
 * no check digit.
 */
using Shared;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Java.Interop;
using ZXing.Mobile;
using ZXing;
using ZXing.QrCode.Internal;

namespace com.mivalin.android.core
{
    public class OrderIdPaymentBarcodeGenerator :
        IPaymentBarcodeGenerator
    {
        public Bitmap GenerateBarcode()
        {
            var writer = new ZXing.Mobile.BarcodeWriter();
            writer.Format = ZXing.BarcodeFormat.CODE_128;

            // The id is read at call time, so the bitmap matches whichever order is active when
            // GenerateBarcode runs.
            string barcodeText = AppManager.instance.activeOrder.id.ToString();

            var image = writer.Write(barcodeText);

            return image;
        }
    }
}
