/*
 * Shows the cart-scanning screen: a live scanner for QR and UPC-A codes, a looping web animation,
 * a menu chosen by whether AppManager has an active order, and a multiple-carts button hidden
 * unless configuration allows it. Each scan pauses the scanner, awaits the view model's handling
 * of the barcode, then on a worker thread waits at least 2.5 s and until the view model stops
 * loading before resuming. Scanner setup and teardown follow OnResume and OnPause in matching
 * pairs, and an open drawer pauses scanning. Back navigates to the main view model when the back
 * layout is visible; otherwise a second press within 1.5 s closes the task's activities.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using Shared;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Views;
using System.Collections.Generic;
using System.Linq;
using Cirrious.MvvmCross.ViewModels;
using com.mivalin.devices.api;
using Android.Support.Constraints;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Style;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.Content.PM;
using Android.Views;
using Android.Webkit;
using Android.Util;
using System.Runtime.CompilerServices;
using static com.mivalin.android.core.PopUpHelper;


namespace com.mivalin.android.core
{
    [Activity(Label = "ScanCartActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ScanCartActivity : MenuableActivity<ScanCartViewModel>
    {
        IScanner scanner;
        RelativeLayout scannerView;
        ScanAnimation scanAnimationView;
        RelativeLayout backBtnLayout;
        /// <summary>
        /// Time of the last back press that showed the "press again" toast; it starts as DateTime's
        /// default, so the first press always falls outside the window.
        /// </summary>
        DateTime lastPressTime;
        /// <summary>
        /// Window in milliseconds in which a second back press exits.
        /// </summary>
        const long doublePressInterval_ms = 1500L;

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.scan_cart_root_view);

            setNavBar();
            // Its visibility decides what OnBackPressed does, and each navigation method sets its
            // Clickable to false so further taps on it are not handled.
            backBtnLayout = FindViewById<RelativeLayout>(Resource.Id.backLayout);

            //to make sure new buttons also take our fonts
            overrideFonts(false, FindViewById(Resource.Id.contentLayout) as ViewGroup);
            overrideFonts(false, FindViewById(Resource.Id.navBarLayout) as ViewGroup);
            overrideFonts(true, FindViewById<Button>(Resource.Id.moreThanOneCartButton));


            scanner = Mvx.Resolve<IScanner>();

            // The `as` cast gives null if the scanner's view is not a RelativeLayout; the view
            // code below checks for that.
            scannerView = scanner.GetScannerView() as RelativeLayout;

            WebView webView = FindViewById<WebView>(Resource.Id.scanCartWebView);
            // If the layout has no such web view, the animation is skipped; the settings fit the
            // asset page to the width with no zoom or scrolling.
            if (webView != null)
            {
                webView.Settings.LoadWithOverviewMode = true;
                webView.SetOnTouchListener(new WebViewOnTouchListener());
                webView.Settings.UseWideViewPort = true;
                webView.Settings.SetRenderPriority(WebSettings.RenderPriority.High);
                webView.Settings.BuiltInZoomControls = false;
                webView.SetScrollContainer(false);
                webView.HorizontalScrollBarEnabled = false;
                webView.VerticalScrollBarEnabled = false;

                webView.LoadUrl("file:///android_asset/scan_cart_anim.html");
            }


            List<MenuComponent> componnets;
            // With no active order the no-order menu is used, otherwise the order-exists menu.
            if (AppManager.instance.activeOrder == null)
            {
                componnets = ViewModel.noOrderComponnets;
            }
            else
                componnets = ViewModel.orderExistsComponnets;

            HandleMenu(componnets);

            checkConfiguration();

        }

        /// <summary>
        /// bool.Parse accepts only "True" or "False" (any case, surrounding spaces allowed) and
        /// throws on anything else or null; for "false" the button is set to Gone, for "true" it
        /// keeps its layout visibility.
        /// </summary>
        private void checkConfiguration()
        {
            var key = AppConfiguration.Instance.allowMultipleCartsKey;
            var configValue = AppConfiguration.Instance.GetConfigForKey(key);
            bool allowMultiCarts = bool.Parse(configValue);

            if (!allowMultiCarts)
            { 
                var moreThanOneCartButton = FindViewById<Button>(Resource.Id.moreThanOneCartButton);
                moreThanOneCartButton.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Called on every OnResume, so the scanner view is re-parented into this activity's scan
        /// area each time it becomes visible.
        /// </summary>
        void InitializeScanner()
        {
            LinearLayout barcodeLayout = FindViewById<LinearLayout>(Resource.Id.scanAreaLinearLayout);

            //must remove parent first!
            if (scannerView?.Parent != null)
            {
                (scannerView.Parent as LinearLayout).RemoveView(scannerView);
            }

            //add the scanner to our view.
            if (scannerView != null) barcodeLayout.AddView(scannerView);

            //add "scanning" animation
            //layout aready taken by the scanner view - adding our animation will cause weird lack of animation.
            scanAnimationView = new ScanAnimation(this);
            scannerView?.AddView(scanAnimationView);

            scanner.SetTypes(new List<BarcodeType> { BarcodeType.QR, BarcodeType.UPC_A });
            // Paired with the unsubscribe in DeInitializeScanner; without that removal each resume
            // would add another handler and one scan would run DidScanBarcode several times.
            scanner.OnScanned += DidScanBarcode;

            AskCameraPermissionIfNeeded(scanner);
        }

        /// <summary>
        /// Called from OnPause, undoing InitializeScanner: the animation is taken out, the handler
        /// removed and the scanner stopped.
        /// </summary>
        void DeInitializeScanner()
        {
            // removes only inflated views (we don't want to remove the layout from ondraw()...)
            scannerView?.RemoveViews(2, scannerView.ChildCount - 2);
            if (scanAnimationView.Parent != null)
            {
                scannerView.RemoveView(scanAnimationView);
            }

            scanner.OnScanned -= DidScanBarcode;
            scanner.Stop();
        }

        /// <summary>
        /// Shows the main view model; unlike the other two navigation methods it does not call
        /// Finish.
        /// </summary>
        void GoBack()
        {
            this.backBtnLayout.Clickable = false;
            IMvxViewDispatcher vd = Mvx.Resolve<IMvxViewDispatcher>();
            vd.ShowViewModel(MvxViewModelRequest<MainViewModel>.GetDefaultRequest());
        }

        void goToScanCustomerViewModel()
        {
            this.backBtnLayout.Clickable = false;
            IMvxViewDispatcher vd = Mvx.Resolve<IMvxViewDispatcher>();
            vd.ShowViewModel(MvxViewModelRequest<ScanCustomerViewModel>.GetDefaultRequest());

            this.Finish();
        }

        void GoExit()
        {
            this.backBtnLayout.Clickable = false;
            IMvxViewDispatcher vd = Mvx.Resolve<IMvxViewDispatcher>();
            vd.ShowViewModel(MvxViewModelRequest<ExitAppViewModel>.GetDefaultRequest());
            this.Finish();
        }

        /// <summary>
        /// Example: if loading ends 3.2 s after the view model call returns, IsLoading is checked
        /// at about 2.5, 3.0 and 3.5 s, so scanning resumes at about 3.5 s. The waiting runs in
        /// Task.Run so Thread.Sleep does not block the UI thread.
        /// </summary>
        public async void DidScanBarcode(object sender, SmartBarcode barcode)
        {
            ScannerSleep();
            await ViewModel.DidScanBarcode(barcode);

            await Task.Run(() =>
            {
                Thread.Sleep(2500); // wait at least 2.5 sec, then until loading is done, before scanning again
                while (ViewModel.IsLoading)
                {
                    Thread.Sleep(500);
                }

                // Resume is called from the worker thread, while the animation change is sent to
                // the UI thread because views may only be touched there.
                scanner.Resume();
                this.RunOnUiThread(() =>
                {
                    scanAnimationView.Visibility = ViewStates.Visible;
                });

            });


        }

        /// <summary>
        /// Pause keeps the scanner set up for Resume in DidScanBarcode, unlike Stop in
        /// DeInitializeScanner.
        /// </summary>
        public void ScannerSleep()
        {
            scanner.Pause();

            this.RunOnUiThread(() =>
            {
                scanAnimationView.Visibility = ViewStates.Gone;
            });

            //force garbage collect
            System.GC.Collect();
        }

        /// <summary>
        /// Unlike the checkout screen, cancel here also finishes the activity.
        /// </summary>
        public void DidCancel()
        {
            Console.WriteLine("Cancel was pressed.");
            this.Finish();
        }

        public void DidManualSearch(string text)
        {
            Console.WriteLine("Search was used.");

        }

        /// <summary>
        /// Example: a press at 0 s shows the toast; one at 1.2 s gives 1200 ms, within 1500, and
        /// exits; one at 2 s would instead show the toast again and reset the time.
        /// </summary>
        public override void OnBackPressed()
        {
            if (this.backBtnLayout.Visibility == ViewStates.Visible)
            {
                GoBack();
                return;
            }

            DateTime now = DateTime.Now;
            var diff = (now - lastPressTime).TotalMilliseconds;

            if (diff <= doublePressInterval_ms)
            {
                // FinishAffinity finishes this activity and those below it in the current task
                // that share its affinity.
                this.FinishAffinity();
                return;
            }

            Toast.MakeText(this, this.Resources.GetString(Resource.String.pressAgain), ToastLength.Short).Show();
            lastPressTime = now;
        }

        protected override void OnResume()
        {
            base.OnResume();
            InitializeScanner();

        }

        /// <summary>
        /// The drawer is closed before the base restart so the screen comes back with it shut and
        /// scanning not held paused by it.
        /// </summary>
        protected override void OnRestart()
        {
            CloseDrawer();
            base.OnRestart();

        }

        protected override void OnPause()
        {
            base.OnPause();
            DeInitializeScanner();
        }

        /// <summary>
        /// While the drawer is open scanning is paused and the animation hidden; OnDrawerClosed
        /// reverses both.
        /// </summary>
        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            scanAnimationView.Visibility = ViewStates.Gone;
            scanner.Pause();
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            scanAnimationView.Visibility = ViewStates.Visible;
            scanner.Resume();
        }
    }
}
