/*
 * Shows a checkout screen with two bound price totals, a looping web animation and a live barcode
 * scanner; a scanned QR or UPC-A code is stored as the box id on the shared AppManager before the
 * view model moves on to verification. The scanner is resolved once in OnViewModelSet, but its
 * view and OnScanned handler are attached in OnResume and detached in OnPause, so they come and go
 * in matching pairs. A scan pauses the scanner and hides the animation, and opening the menu
 * drawer does the same until it closes. Back shows the main view model and finishes this activity.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using com.mivalin.devices.api;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using Shared;

namespace com.mivalin.android.core {

    [Activity(Label = "GoToCheckoutView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class GoToCheckoutView : MenuableActivity<GoToCheckoutViewModel> {

        ScanAnimation scanAnimationView;
        IScanner scanner;
        RelativeLayout scannerView;

        /// <summary>
        /// Runs once the view model is attached; the content view must be set here before any
        /// FindViewById, which bindTotals and the later lookups depend on.
        /// </summary>
        protected override void OnViewModelSet() {

            base.OnViewModelSet();

            SetContentView(Resource.Layout.gotocheckout_root_view);

            setNavBar();
            bindTotals();

            //to make sure new buttons also take our fonts
            overrideFonts(true, FindViewById(Resource.Id.contentLayout) as ViewGroup);
            overrideFonts(false, FindViewById(Resource.Id.navBarLayout) as ViewGroup);

            // Resolved once and kept in a field, so the same scanner is reused across every resume
            // and pause and OnRestart can call Start on it.
            scanner = Mvx.Resolve<IScanner>();

            // The `as` cast gives null if the scanner's view is not a RelativeLayout;
            // InitializeScanner and DeInitializeScanner then skip the view work through their null
            // checks.
            scannerView = scanner.GetScannerView() as RelativeLayout;

            WebView webView = FindViewById<WebView>(Resource.Id.scanBoxWebView);
            // If the layout has no such web view, the animation is skipped and the rest of setup
            // still runs.
            if (webView != null) {
                // These settings fit the local asset page to the view's width and turn off zooming
                // and scrolling, so it plays as a fixed animation.
                webView.Settings.LoadWithOverviewMode = true;
                webView.Settings.UseWideViewPort = true;
                webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
                webView.Settings.BuiltInZoomControls = false;
                webView.SetScrollContainer(false);
                webView.HorizontalScrollBarEnabled = false;
                webView.VerticalScrollBarEnabled = false;

                webView.LoadUrl("file:///android_asset/scan_wave_anim.html");
            }

            // This screen always builds its menu from the order-exists list.
            HandleMenu(ViewModel.orderExistsComponnets);

        }

        /// <summary>
        /// Called on every OnResume, so the scanner view is re-parented into this activity's scan
        /// area each time it becomes visible.
        /// </summary>
        void InitializeScanner() {
            LinearLayout barcodeLayout = FindViewById<LinearLayout>(Resource.Id.scanAreaLinearLayout);

            //must remove parent first!
            if (scannerView?.Parent != null) {
                (scannerView.Parent as LinearLayout).RemoveView(scannerView);
            }

            //add the scanner to our view.
            if (scannerView != null) barcodeLayout.AddView(scannerView);

            //add "scanning" animation
            //layout aready taken by the scanner view - adding our animation will cause weird lack of animation.
            scanAnimationView = new ScanAnimation(this);
            // Added as a child of the scanner's own view, after that view's existing children, so
            // it draws over the camera area.
            scannerView?.AddView(scanAnimationView);


            // Only QR and UPC-A codes are reported to DidScanBarcode.
            scanner.SetTypes(new List<BarcodeType>() { BarcodeType.QR, BarcodeType.UPC_A });
            // Paired with the unsubscribe in DeInitializeScanner; without that removal each resume
            // would add another handler and one scan would call DidScanBarcode several times.
            scanner.OnScanned += DidScanBarcode;

            AskCameraPermissionIfNeeded(scanner);
        }

        /// <summary>
        /// Called from OnPause, undoing InitializeScanner: the animation is taken out, the handler
        /// removed and the scanner stopped.
        /// </summary>
        void DeInitializeScanner() {
            // removes only inflated views (we don't want to remove the layout from ondraw()...)
            scannerView?.RemoveViews(2, scannerView.ChildCount - 2);
            if (scanAnimationView.Parent != null) {
                scannerView.RemoveView(scanAnimationView);
            }

            scanner.OnScanned -= DidScanBarcode;
            scanner.Stop();
        }


        /// <summary>
        /// Uses two binding sets: Price drives the VAT-included view and TotalGrossPrice the
        /// VAT-excluded view, both through the Text property of a CurrencyTextView.
        /// </summary>
        void bindTotals() {

            var totalVatIncludedTextView = FindViewById<CurrencyTextView>(Resource.Id.totalVatIncludedTextView);
            var set1 = this.CreateBindingSet<GoToCheckoutView, GoToCheckoutViewModel>();
            set1.Bind(totalVatIncludedTextView).For(rc => rc.Text).To(ViewModel => ViewModel.Price);
            set1.Apply();

            CurrencyTextView totalNoVat = FindViewById<CurrencyTextView>(Resource.Id.totalVatExcludedTextView);
            var set2 = this.CreateBindingSet<GoToCheckoutView, GoToCheckoutViewModel>();
            set2.Bind(totalNoVat).For(rc => rc.Text).To(ViewModel => ViewModel.TotalGrossPrice);
            set2.Apply();
        }
        

        /// <summary>
        /// Replaces the default back behaviour: the main view model is shown first, then Finish
        /// takes this activity off the back stack.
        /// </summary>
        public override void OnBackPressed() {
            IMvxViewDispatcher vd = Mvx.Resolve<IMvxViewDispatcher>();
            vd.ShowViewModel(MvxViewModelRequest<MainViewModel>.GetDefaultRequest());

            this.Finish();
        }

        /// <summary>
        /// Pauses before anything else so no second code arrives while navigating; BoxId is set
        /// before goToVerify so the next step can read the scanned value from AppManager.
        /// </summary>
        public void DidScanBarcode(object sender, SmartBarcode barcode) {
            this.ScannerSleep();
            AppManager.instance.BoxId = barcode.Data;

            ViewModel.goToVerify();


        }

        /// <summary>
        /// Pause keeps the scanner set up for a later Resume, unlike Stop in DeInitializeScanner;
        /// the visibility change goes through RunOnUiThread so it runs on the UI thread whichever
        /// thread calls this.
        /// </summary>
        public void ScannerSleep() {
            scanner.Pause();

            this.RunOnUiThread(() => {
                scanAnimationView.Visibility = ViewStates.Gone;
            });

            //force garbage collect
            System.GC.Collect();
        }

        protected override void OnResume() {
            base.OnResume();
            InitializeScanner();
        }

        /// <summary>
        /// When returning from the stopped state OnRestart runs before OnResume, so Start is called
        /// before InitializeScanner re-attaches the view and handler.
        /// </summary>
        protected override void OnRestart() {
            base.OnRestart();
            scanner.Start();
        }

        protected override void OnPause() {
            base.OnPause();
            DeInitializeScanner();
        }


        /// <summary>
        /// Only logs; nothing else happens on cancel or manual search here.
        /// </summary>
        public void DidCancel() {
            Console.WriteLine("Cancel was pressed.");
        }

        public void DidManualSearch(string text) {
            Console.WriteLine("Search was used.");
        }

        /// <summary>
        /// While the drawer is open scanning is paused and the animation hidden; OnDrawerClosed
        /// reverses both.
        /// </summary>
        public override void OnDrawerOpened(View drawerView) {
            base.OnDrawerOpened(drawerView);
            scanAnimationView.Visibility = ViewStates.Gone;
            scanner.Pause();
        }

        public override void OnDrawerClosed(View drawerView) {
            base.OnDrawerClosed(drawerView);
            scanAnimationView.Visibility = ViewStates.Visible;
            scanner.Resume();
        }
    }
}
