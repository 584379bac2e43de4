/*
 * Shows a portrait scan screen that reads EAN-13 barcodes through a scanner resolved from the
 * MvvmCross container, then looks up the scanned cart or item in the view model. OnResume resets
 * the paused flag, refreshes the view model and wires the scanner; OnPause sets the flag and
 * unwires it, so the scan handler is attached at most once per visible period. After each scan the
 * scanner is paused and the lookup is awaited. A background wait then decides when scanning
 * resumes.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Shared;
using Android.Widget;
using System;
using com.mivalin.devices.api;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Threading;
using Android.Views;

namespace com.mivalin.android.core
{
    [Activity(Label = "SamplingScancanItemView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SamplingScanItemView : MenuableActivity<GarnonoScanViewModel>
    {
        IScanner scanner;
        RelativeLayout scannerView;
        ScanAnimation scanAnimationView;
        bool paused;
       
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.samplingScanItem);
            // The scanner is resolved once per view model set, and later resume and pause cycles
            // reuse the same instance.
            scanner = Cirrious.CrossCore.Mvx.Resolve<IScanner>();
        }
        void InitializeScanner()
        {
            handleScannerView();
            scanner.SetTypes(new List<BarcodeType> { BarcodeType.EAN13 });
            scanner.OnScanned += DidScanBarcode;
            AskCameraPermissionIfNeeded(scanner);
        }

        void handleScannerView()
        {
            var scanAreaLinearLayout = FindViewById<LinearLayout>(Resource.Id.scanAreaLinearLayout);

            if (scannerView == null)
            {
                scanAreaLinearLayout.Visibility = ViewStates.Gone;
                LinearLayout scanAreaWrapper = FindViewById<LinearLayout>(Resource.Id.scanAreaWrapper);
                scanAreaWrapper.Visibility = ViewStates.Gone;
                return;
            }

            // An Android view can have only one parent, so the scanner view is detached from any
            // earlier layout before it is added again.
            if (scannerView.Parent != null)
            {
                (scannerView.Parent as LinearLayout).RemoveView(scannerView);
            }

            scanAreaLinearLayout.AddView(scannerView);

            scanAnimationView = new ScanAnimation(this);
            scannerView.AddView(scanAnimationView);
        }

        void DeInitializeScanner()
        {
            // Keeps the first two children of the scanner view and removes every child added after
            // them.
            scannerView?.RemoveViews(2, scannerView.ChildCount - 2);
            
            if (scanAnimationView?.Parent != null)
            {
                scannerView.RemoveView(scanAnimationView);
            }

            scanner.OnScanned -= DidScanBarcode;
            scanner.Stop();
        }

        public async void DidScanBarcode(object sender, SmartBarcode barcode)
        {
            ScannerSleep();
            AppManager.instance.LastScanned = barcode.Data;
            await (barcode.BarcodeType == BarcodeType.MIVALIN_CART ? ViewModel.GetCart(barcode.Data) : ViewModel.GetItem(barcode.Data));

            // Waits at least 2.5 seconds, then polls every 500 ms until loading ends. If the
            // activity was paused in the meantime the scanner is not resumed, since OnPause has
            // already stopped it.
            await Task.Run(() =>
            {
                Thread.Sleep(2500);

                while(ViewModel.IsLoading)
                {
                    Thread.Sleep(500);
                }

                if (paused) { return; }
                scanner.Resume();

                RunOnUiThread(() => { ShowScanAnimation(true); });
            });
        }

        public void ScannerSleep()
        {
            scanner.Pause();
            RunOnUiThread(() => { ShowScanAnimation(false); });
            GC.Collect();
        }

        void ShowScanAnimation(bool show)
        {
            if (scanAnimationView == null) { return; }

            scanAnimationView.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
        }

        protected override void OnResume()
        {
            base.OnResume();
            paused = false;
            ViewModel.updateView();
            InitializeScanner();
        }
        protected override void OnPause()
        {
            base.OnPause();
            paused = true;
            DeInitializeScanner();
        }

    }
}
