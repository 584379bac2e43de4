/*
 * Renders the active order's id, followed by one computed check digit, as a CODE_128 barcode
 * bitmap.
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
    public class OrderIdCheckDigitPaymentBarcodeGenerator :
        IPaymentBarcodeGenerator
    {
        public Bitmap GenerateBarcode()
        {
            var writer = new ZXing.Mobile.BarcodeWriter();
            writer.Format = ZXing.BarcodeFormat.CODE_128;

            string orderId = AppManager.instance.activeOrder.id.ToString();
            // Digits are weighted 3,1,3,… starting from the rightmost. For example, id 123 gives
            // 3×3+2×1+1×3=14, so the check digit is (10−4)%10=6 and the text is 1236.
            int sum = 0;
            for (int i = 0; i < orderId.Length; i++)
                sum += (orderId[orderId.Length - 1 - i] - '0') * (i % 2 == 0 ? 3 : 1);
            // The outer %10 turns a remainder of 0 into digit 0 rather than 10.
            string barcodeText = orderId + (10 - sum % 10) % 10;

            var image = writer.Write(barcodeText);

            return image;
        }
    }
}
