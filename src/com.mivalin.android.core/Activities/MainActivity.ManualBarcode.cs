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
            scanner.Pause();
            removeScanAnimation();

            var builder = VersionCheck.GetBuilder(this);
            View dialogView = LayoutInflater.Inflate(Resource.Layout.manualbarcode, null);
            EditText barcodeEditText = dialogView.FindViewById<EditText>(Resource.Id.BarcodeEditText);

            dialogView.FindViewById<Button>(Resource.Id.btnBarcode).SetOnClickListener(new ButtonOnClickListener(() =>
            {
                if (barcodeEditText.Text != "")
                {
                    string barcode = Mvx.Resolve<IItemBarcoderUtil>().ManageManualBarcode(barcodeEditText.Text);
                    DidScanBarcode(null, new SmartBarcode { Data = barcode, BarcodeType = BarcodeType.CODE_39 });
                }
                else
                {
                    scanner.Resume();
                    addScanAnimation();
                }
                builder.Dismiss();
            }));

            dialogView.FindViewById<Button>(Resource.Id.btnClose).SetOnClickListener(new ButtonOnClickListener(() =>
            {
                builder.Dismiss();
                scanner.Resume();
                addScanAnimation();
            }));

            builder.SetView(dialogView);
            builder.SetCanceledOnTouchOutside(true);
            builder.CancelEvent += (sender, e) => { scanner.Resume(); addScanAnimation(); };
            builder.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
            builder.Show();
        }
    }
}
