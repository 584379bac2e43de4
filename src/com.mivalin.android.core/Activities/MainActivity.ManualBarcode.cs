/*
 * Manual barcode entry for the main activity. Scanning stops while the dialog is open, and a typed
 * code goes through IItemBarcoderUtil into DidScanBarcode, the same path a scanned code takes.
 */
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.android.core
{
    public partial class MainActivity
    {
        // The manual barcode button: a dialog to type an item barcode, which is then added as if scanned.
        private void addManualBarcode()
        {
            // Every way out without a barcode resumes the scanner and brings the animation back:
            // empty text, the close button, or a cancel. After a typed barcode this code does not
            // resume scanning.
            scanner.Pause();
            removeScanAnimation();

            var dialog = VersionCheck.CreateDialog(this);
            View dialogView = LayoutInflater.Inflate(Resource.Layout.manualbarcode, null);
            EditText barcodeEditText = dialogView.FindViewById<EditText>(Resource.Id.BarcodeEditText);

            dialogView.FindViewById<Button>(Resource.Id.btnBarcode).SetOnClickListener(new ButtonOnClickListener(() =>
            {
                if (barcodeEditText.Text != "")
                {
                    string barcode = Mvx.Resolve<IItemBarcoderUtil>().ManageManualBarcode(barcodeEditText.Text);
                    // The code is passed as CODE_39, but SmartBarcode still reports MIVALIN_CART
                    // when the text is 16 characters long and starts and ends with 743.
                    DidScanBarcode(null, new SmartBarcode { Data = barcode, BarcodeType = BarcodeType.CODE_39 });
                }
                else
                {
                    scanner.Resume();
                    addScanAnimation();
                }
                dialog.Dismiss();
            }));

            dialogView.FindViewById<Button>(Resource.Id.btnClose).SetOnClickListener(new ButtonOnClickListener(() =>
            {
                dialog.Dismiss();
                scanner.Resume();
                addScanAnimation();
            }));

            dialog.SetView(dialogView);
            dialog.SetCanceledOnTouchOutside(true);
            // A back key or a touch outside cancels the dialog without pressing either button, so
            // scanning has to be resumed here as well.
            dialog.CancelEvent += (sender, e) => { scanner.Resume(); addScanAnimation(); };
            dialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
            dialog.Show();
        }
    }
}
