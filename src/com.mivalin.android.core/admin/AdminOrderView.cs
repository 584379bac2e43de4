/*
 * Admin screen for re-verifying an order's items by barcode. A camera scanner resolved from the
 * IoC container is embedded in the layout, each scan goes to
 * AdminOrderViewModel.handleItemScanned, and a "scanned/total" counter is refreshed from the
 * active order. The scanner is attached and subscribed in OnResume and torn down in OnPause, so
 * its handler is registered once per visible period. After every scan the scanner pauses until the
 * view model stops loading. Leaving mid-scan, by back or by the validation button, asks for
 * confirmation unless the rescan is complete or nothing was scanned yet.
 */
using Android.App;
using Shared;
using com.mivalin.devices.api;
using System.Collections.Generic;
using Cirrious.MvvmCross.Binding.BindingContext;

using System;
using Android.Views;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using Android.Widget;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Android.Views.Animations;

using System.Threading;
using com.mivalin.android.core.tools;
using Android.Content.PM;
using Android.Support.V4.App;

namespace com.mivalin.android.core.admin
{
    [Activity(Label = "Admin Order View", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdminOrderView : AdminMenuableActivity<AdminOrderViewModel>
    {
        private const long doublePressInterval_ms = 1500L;
        private ScanAnimation scanAnimationView;
        /// <summary>
        /// Total units in the active order, summed from item quantities by setNumberOfItems; this
        /// is the counter's denominator.
        /// </summary>
        private int numberOfItems;
        /// <summary>
        /// Set by the first scan, from the camera or manual entry; while it is false, leaving the
        /// screen needs no confirmation.
        /// </summary>
        private bool startedToScan = false;
        IScanner scanner;
        RelativeLayout scannerView;

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.main_activity_admin_view);
            scanner = Mvx.Resolve<IScanner>();
            // The cast yields null when the scanner offers no view or one that is not a
            // RelativeLayout; handleScannerView then hides the scan area.
            scannerView = scanner.GetScannerView() as RelativeLayout;

            overrideFonts(false);

            var transactionValidation = FindViewById<TextView>(Resource.Id.transactionValidation);
            transactionValidation.SetOnClickListener(new ButtonOnClickListener(() =>
            {
                // Confirmation is needed only when scanning has begun and the rescan is not yet
                // complete.
                if (AppManager.instance.settings.IsRescanComplete || !startedToScan)
                {
                    ViewModel.GoMainViewModel.Execute();
                }
                else
                {
                    ShowGoToMainViewMessage.Execute();
                }
            }));

            HandleMenu(ViewModel.adminComponents);

            // Resets startedToScan and shows "0/total" before any scan.
            setNumberOfItems();
            setNavBar();
        }

        private void InitializeScanner()
        {
            handleScannerView();
            // Only these symbologies are decoded; manual entries are tagged CODE_39 regardless.
            List<BarcodeType> filter = new List<BarcodeType> { BarcodeType.QR_CODE, BarcodeType.EAN_13, BarcodeType.EAN_8, BarcodeType.CODE_39, BarcodeType.CODE_128, BarcodeType.ITF, BarcodeType.UPC_A, BarcodeType.UPC_E };
            scanner.SetTypes(filter);
            // Paired with the unsubscribe in DeInitializeScanner. This runs on every OnResume, so
            // without that pairing each barcode would reach DidScanBarcode once per extra
            // subscription.
            scanner.OnScanned += DidScanBarcode;
            AskCameraPermissionIfNeeded(scanner);
        }
        private void handleScannerView()
        {
            LinearLayout scanAreaLinearLayout = (LinearLayout)FindViewById(Resource.Id.scanAreaLinearLayout);
            if (scannerView == null)
            {
                scanAreaLinearLayout.Visibility = ViewStates.Gone;
                var scanAreaWrapper = FindViewById<LinearLayout>(Resource.Id.scanAreaWrapper);
                scanAreaWrapper.Visibility = ViewStates.Gone;
            }
            else
            {
                // A view can have only one parent, so it is detached from its previous layout
                // before being added here; that parent is assumed to be a LinearLayout.
                if (scannerView.Parent != null)
                    ((LinearLayout)scannerView.Parent).RemoveView(scannerView);

                scanAreaLinearLayout.AddView(scannerView);

                // The animation and the manual-entry button are overlaid on the scanner view as
                // extra children, which DeInitializeScanner removes again.
                scanAnimationView = new ScanAnimation(this);
                scannerView.AddView(scanAnimationView);
                addManualBarcodeButton();
            }
        }

        private void DeInitializeScanner()
        {
            // Keeps the scanner view's first two children and removes every child after them,
            // which takes out the overlays added in handleScannerView.
            scannerView?.RemoveViews(2, scannerView.ChildCount - 2);
            // Removes the animation if it is still attached after the bulk removal.
            if (scanAnimationView?.Parent != null)
                scannerView.RemoveView(scanAnimationView);
            scanner.OnScanned -= DidScanBarcode;
            scanner.Stop();

        }

        private void addManualBarcodeButton()
        {
            LinearLayout manualButton = (LinearLayout)this.LayoutInflater.Inflate(Resource.Layout.ManualBarcodeButton, null);
            manualButton.SetBackgroundResource(Resource.Drawable.manual_barcode_background);

            // 50 dp is converted to pixels for a square button; the margins and the -25
            // translation below are raw pixels.
            int buttonSize = convertDpToPixel(50);
            RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(buttonSize, buttonSize);
            layoutParams.AddRule(LayoutRules.AlignParentBottom);
            layoutParams.AddRule(LayoutRules.AlignParentLeft);
            layoutParams.BottomMargin = 25;
            layoutParams.LeftMargin = 25;

            manualButton.SetOnClickListener(new ButtonOnClickListener(() =>
            {
                // While the dialog is open the camera is paused and the animation hidden. Every
                // way out either resumes them or goes through DidScanBarcode, which resumes on its
                // own.
                scanner.Pause();
                ShowScanAnimation(false);

                var dialog = VersionCheck.CreateDialog(this);

                View dialogView = LayoutInflater.Inflate(Resource.Layout.manualbarcode, null);

                // Set barcodeEditText
                EditText barcodeEditText = dialogView.FindViewById<EditText>(Resource.Id.BarcodeEditText);

                Button btnBarcode = dialogView.FindViewById<Button>(Resource.Id.btnBarcode);
                Button btnClose = dialogView.FindViewById<Button>(Resource.Id.btnClose);

                btnBarcode.SetOnClickListener(new ButtonOnClickListener(() =>
                {
                    var barcode = barcodeEditText.Text;

                    // An empty entry acts like closing: the scanner resumes without a scan.
                    if (barcode != "")
                    {
                        IItemBarcoderUtil util = Mvx.Resolve<IItemBarcoderUtil>();
                        // The typed text is normalized by IItemBarcoderUtil and then handled
                        // exactly like a camera scan, with a null sender.
                        barcode = util.ManageManualBarcode(barcode);

                        var smartBarcode = new SmartBarcode
                        {
                            Data = barcode,
                            BarcodeType = BarcodeType.CODE_39
                        };
                        DidScanBarcode(null, smartBarcode);
                    }
                    else
                    {
                        scanner.Resume();
                        ShowScanAnimation(true);
                    }

                    dialog.Dismiss();

                }));

                btnClose.SetOnClickListener(new ButtonOnClickListener(() =>
                {
                    dialog.Dismiss();
                    scanner.Resume();
                    ShowScanAnimation(true);

                }));

                dialog.SetView(dialogView);
                dialog.SetCanceledOnTouchOutside(true);
                // Touching outside cancels the dialog, which resumes scanning just as the close
                // button does.
                dialog.CancelEvent += (sender, e) => { scanner.Resume(); ShowScanAnimation(true); };
                dialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

                dialog.Show();

            }));

            manualButton.LayoutParameters = layoutParams;
            scannerView.AddView(manualButton);
            manualButton.TranslationY = -25;
        }

        public override void OnBackPressed()
        {
            if (AppManager.instance.settings.IsRescanComplete || !startedToScan)
            {
                goBack();
            }
            else
            {
                // Scanning stays paused while the confirmation is shown; declining resumes it.
                scanner.Pause();
                ShowScanAnimation(false);

                ShowGoBackMessage.Execute();
            }
        }

        /// <summary>
        /// Builds a fresh command on every read, and the setter ignores assignments. Confirming
        /// calls goBack; declining resumes the scanner and its animation.
        /// </summary>
        public IMvxCommand ShowGoBackMessage
        {
            get
            {
                return new MvxCommand(() =>
                {
                    Mvx.Resolve<ISmartPopup>().ConfirmDisplayer((bool wantToExit) =>
                    {
                        if (wantToExit)
                        {
                            // Cancel should empty the list and go back to list view
                            goBack();
                        }
                        else
                        {
                            // Carry on
                            scanner.Resume();
                            ShowScanAnimation(true);
                        }
                    }, new AdminGoBackSmartException(), ViewModel, Resources.GetString(Resource.String.okBtn), Resources.GetString(Resource.String.close));
                });
            }
            set { }
        }

        /// <summary>
        /// Same confirmation as ShowGoBackMessage, but confirming runs GoMainViewModel instead of
        /// returning to the order list.
        /// </summary>
        public IMvxCommand ShowGoToMainViewMessage
        {
            get
            {
                return new MvxCommand(() =>
                {
                    Mvx.Resolve<ISmartPopup>().ConfirmDisplayer((bool wantToExit) =>
                    {
                        if (wantToExit)
                        {
                            ViewModel.GoMainViewModel.Execute();
                        }
                        else
                        {
                            // Carry on
                            scanner.Resume();
                            ShowScanAnimation(true);
                        }
                    }, new AdminGoBackSmartException(), ViewModel, Resources.GetString(Resource.String.okBtn), Resources.GetString(Resource.String.close));
                });
            }
            set { }
        }

        private void goBack()
        {
            // The current order is removed before navigating to the order list and closing this
            // activity.
            ViewModel.RemoveCurrentOrder();
            var dispatcher = Mvx.Resolve<IMvxViewDispatcher>();
            dispatcher.ShowViewModel(MvxViewModelRequest<AdminOrderListViewModel>.GetDefaultRequest());
            Finish();
        }

        private void setNumberOfItems()
        {
            startedToScan = false;
            // Counts units rather than lines: items with quantities 2 and 3 give 5, shown as
            // "0/5".
            var numberOfItems = 0;
            foreach (var item in AppManager.instance.activeOrder.items)
            {
                numberOfItems += item.quantity;
            }
            this.numberOfItems = numberOfItems;
            setNumberOfItemsText(this.numberOfItems, 0);
        }

        private void setScannedItemsNumber()
        {
            var scannedItems = 0;
            foreach (var item in AppManager.instance.activeOrder.items)
            {
                // Sums the per-item verified units; with 3 of 5 verified, the label reads "3/5".
                scannedItems += item.adminVerificationQuantity;
            }
            setNumberOfItemsText(numberOfItems, scannedItems);
        }

        private void setNumberOfItemsText(int totalItems, int scannedItems)
        {
            var numberOfItemsScanned = FindViewById<TextView>(Resource.Id.numberOfItemsScanned);

            // Posted to the UI thread so callers on any thread can update the label.
            RunOnUiThread(() =>
            {
                numberOfItemsScanned.Text = $"{scannedItems}/{totalItems}";
            });
        }

        public void DidScanBarcode(object sender, SmartBarcode barcode)
        {
            // Marks the session as started, so leaving now requires confirmation until the rescan
            // is complete.
            startedToScan = true;
            ScannerSleep();

            AppManager.instance.LastScanned = barcode.Data;
            // LastScanned is recorded before the view model handles the barcode.
            ViewModel.handleItemScanned(barcode);

            var settings = AppManager.instance.settings;
            // Once the rescan is complete the scanner stays paused. ScannerSleep's later resume
            // also checks this flag, so it does not restart it.
            if (settings.IsRescanComplete)
            {
                scanner.Pause();
                RunOnUiThread(() =>
                {
                    ShowScanAnimation(false);
                });
            }

            setScannedItemsNumber();
        }

        /// <summary>
        /// Pauses scanning right after a scan. On a worker thread it then waits one second, plus as
        /// long as ViewModel.IsLoading stays true, polled every 500 ms. Finally it resumes on the
        /// UI thread unless the rescan has completed. As an async void method it is not awaited, so
        /// DidScanBarcode continues at once.
        /// </summary>
        public async void ScannerSleep()
        {
            scanner.Pause();
            RunOnUiThread(() =>
            {
                ShowScanAnimation(false);
            });

            System.GC.Collect();
            await Task.Run(() =>
            {
                Thread.Sleep(1000);
                while (ViewModel.IsLoading)
                {
                    Thread.Sleep(500);
                }
                RunOnUiThread(() =>
                {
                    if (!AppManager.instance.settings.IsRescanComplete)
                    {
                        scanner.Resume();
                        ShowScanAnimation(true);
                    }
                });
            });
        }

        /// <summary>
        /// Does nothing when no scanner view exists and so no animation was created.
        /// </summary>
        private void ShowScanAnimation(bool show)
        {
            if (scanAnimationView == null)
            {
                return;
            }

            scanAnimationView.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
        }

        public void DidCancel()
        {
            System.Console.WriteLine("Cancel was pressed.");
        }

        public void DidManualSearch(string text)
        {
            System.Console.WriteLine("Search was used.");
        }

        /// <summary>
        /// Scanner setup runs on every resume, matching the teardown in OnPause.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            InitializeScanner();
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            // Restarts the scanner stopped in OnPause; OnResume follows and re-attaches its view.
            scanner.Start();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void OnPause()
        {
            base.OnPause();
            DeInitializeScanner();
            System.Console.WriteLine("BRK276: AdminOrderView is paused");
        }
    }
}
