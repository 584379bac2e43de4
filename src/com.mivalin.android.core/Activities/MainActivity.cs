/*
 * Runs the main scanning screen. It binds the scanned item list and the two price totals to
 * MainViewModel, and hosts a camera scanner view resolved from the IoC container. OnViewModelSet
 * builds the layout once. Each OnResume attaches the scanner to the scan area and each OnPause
 * detaches it again. A scan flows from DidScanBarcode to addItem and ScannerSleep, which pause the
 * scanner and later resume it. The flags canScanItem, activeSpinner, showsPopup and
 * clickedOnCheckout are shared by the scan path, the popups and checkout, and decide when scanning
 * may resume and when the activity finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using com.mivalin.devices.api;
using Cirrious.CrossCore;
using Android.Text;
using Cirrious.MvvmCross.Binding.BindingContext;
using Android.App.Admin;
using Acr.UserDialogs;
using Java.Net;

namespace com.mivalin.android.core
{
	[Activity(Label = "MainActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	public partial class MainActivity : BaseMainActivity<Shared.MainViewModel>
	{
		/// <summary>
		/// Time of the last back press that showed the toast. Its default is DateTime.MinValue, so
		/// the first press never exits.
		/// </summary>
		private DateTime lastPressTime;
		private const long doublePressInterval_ms = 1500;
		/// <summary>
		/// DidScanBarcode sets this false and addItem sets it back to true, so a burst of callbacks
		/// for one code adds only the first one.
		/// </summary>
		private bool canScanItem = true;

        private ScanAnimation scanAnimationView;
		private Android.Support.V7.Widget.RecyclerView _itemsListView;
		private Android.Support.V4.Widget.DrawerLayout mainDrawer;
		private CurrencyTextView totalPriceTextView;
		private CurrencyTextView vatExcludedTextView;
        /// <summary>
        /// True between PauseScanning and ResumeScanning. While it is set, ScannerSleep leaves the
        /// scanner paused.
        /// </summary>
        private bool activeSpinner;
        /// <summary>
        /// True while the quantity popup or the item error dialog is open. It blocks ScannerSleep's
        /// resume and stops addListToMainView from opening a second popup.
        /// </summary>
        private bool showsPopup;
        private TextView offlineTextView;
        private PopupWindow popUp;
        private BasketCalculation basketCalculation;
        /// <summary>
        /// Set by checkoutClicked when the basket has items. showErrorListPopup reads it to decide
        /// whether to finish the activity and then resets it.
        /// </summary>
        private bool clickedOnCheckout;
        /// <summary>
        /// Non-null only while the error dialog is open. New errors are then appended to it instead
        /// of opening a second dialog.
        /// </summary>
        private ItemErrorListAdapter itemErrorListAdapter;

        private IScanner scanner;
        private RelativeLayout scannerView;



        /// <summary>
        /// Builds the screen once the view model exists: layout, navigation bar, scanner view, list
        /// and total bindings, checkout click targets and the offline label. The scanner is only
        /// attached to the layout later, in OnResume.
        /// </summary>
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.main_activity);
            setNavBar();
      
            overrideFonts(false);
            scanner = Mvx.Resolve<IScanner>();
            // Kept as a RelativeLayout because the manual button, the offline label and the
            // animation are placed with RelativeLayout rules.
            scannerView = scanner.GetScannerView() as RelativeLayout;
            AddBasketCalculation();

            _itemsListView = FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.lvItemsList);
            
            // ItemsSource is bound only when the layout inflates the bindable group subclass; a
            // plain RecyclerView stays unbound.
            if (_itemsListView is BindableGroupRecyclerView)
            {
                var recyclerView = _itemsListView as BindableGroupRecyclerView;
                var adapter = recyclerView.mAdapter;
           
                this.CreateBinding(adapter).For(si => si.ItemsSource).To<Shared.MainViewModel>(vm => vm.ScannedItems).Apply();
                
            }

            mainDrawer = FindViewById<Android.Support.V4.Widget.DrawerLayout>(Resource.Id.drawer_layout);

            totalPriceTextView = FindViewById<CurrencyTextView>(Resource.Id.totalVatIncludedTextView);
            var bindingSet = this.CreateBindingSet<MainActivity, Shared.MainViewModel>();
            bindingSet.Bind(totalPriceTextView)
                     .For(rc => rc.Text)
                     .To(ViewModel => ViewModel.Price);
            bindingSet.Apply();

            

            vatExcludedTextView = FindViewById<CurrencyTextView>(Resource.Id.totalVatExcludedTextView);
            var bindingSetvatExcluded = this.CreateBindingSet<MainActivity, Shared.MainViewModel>();
            bindingSetvatExcluded.Bind(vatExcludedTextView)
                     .For(rc => rc.Text)
                     .To(ViewModel => ViewModel.TotalGrossPrice);
            bindingSetvatExcluded.Apply();

            HandleMenu(ViewModel.orderExistsComponnets);
            updateTotalItemsSize();
            var checkoutButton = FindViewById<ImageButton>(Resource.Id.checkoutButton);
            var checkoutLayout = FindViewById<RelativeLayout>(Resource.Id.checkoutLayout);
            var badge = FindViewById<ImageView>(Resource.Id.badgeCircle);

            // One listener is shared by the button, its layout and the badge, so tapping any of
            // them runs checkoutClicked.
            var clickListener = new ButtonOnClickListener(checkoutClicked);
            if (checkoutButton != null)
            {
                checkoutButton.SetOnClickListener(clickListener);
            }

            if (checkoutLayout != null)
            {
                checkoutLayout.SetOnClickListener(clickListener);
            }

            if (badge != null)
            {
                badge.SetOnClickListener(clickListener);
            }
            
            // Runs after scannerView is resolved. If scannerView is null, the label is still
            // created but never added to a parent.
            addOfflineModeTextView();



            var linearLayout = this.FindViewById<CustomLinearLayout>(Resource.Id.linearLayout2);
         
            // The Shown state of this layout follows orderExistsComponnets in the view model.
            this.CreateBinding(linearLayout).For(si => si.Shown).To<Shared.MainViewModel>(vm => vm.orderExistsComponnets).Apply();

          
            View topLayout = FindViewById<View>(Resource.Id.topLayout);
            topLayout.SetOnClickListener(new ButtonOnClickListener(() => { ViewModel.GoAdminOrderView.Execute();}));


            
           
            

        }

        
        /// <summary>
        /// Applies the visibility states from the resolved ITopNavBarView to both separators and
        /// skips any separator the layout lacks.
        /// </summary>
        private void setNavBar()
        {
            ITopNavBarView navBar = Mvx.Resolve<ITopNavBarView>();
            View menuSeparator = FindViewById<View>(Resource.Id.separatorMenu);
            View backSeparator = FindViewById<View>(Resource.Id.separatorBack);

            if (menuSeparator != null)
            {
                menuSeparator.Visibility = navBar.GetMenuSeparatorViewStates();
            }

            if (backSeparator != null)
            {
                backSeparator.Visibility = navBar.GetBackSeparatorViewStates();
            }
        }

		/// <summary>
		/// Called on every OnResume. A view can have only one parent, so the scanner view is first
		/// detached from any earlier LinearLayout parent and then added to this screen's scan area.
		/// The method then adds the animation, sets the accepted barcode types, subscribes the
		/// handler, requests camera permission and adds the manual entry button.
		/// </summary>
		private void InitializeScanner()
		{
			LinearLayout linearLayout = FindViewById<LinearLayout>(Resource.Id.scanAreaLinearLayout);

            if (scannerView?.Parent != null)
			{
				var parent = scannerView.Parent as LinearLayout;
                parent.RemoveView(scannerView);
			}
			if (scannerView != null) linearLayout.AddView(scannerView);

            scanAnimationView = new ScanAnimation(this);
			scannerView?.AddView(scanAnimationView);
			scanner.SetTypes (new List<BarcodeType> {
				BarcodeType.Code128,
                BarcodeType.Ean13,
                BarcodeType.Ean8,
                BarcodeType.Qr,
                BarcodeType.Unknown,
                BarcodeType.Datamatrix,
                BarcodeType.Itf,
                BarcodeType.AZTEC
            });

            // Subscribed here and unsubscribed in DeInitializeScanner, so each resume and pause
            // pair adds and removes one handler.
            scanner.OnScanned += DidScanBarcode;
            AskCameraPermissionIfNeeded(scanner);
            // Keeps the newly set up scanner paused while the view model is loading.
            if (ViewModel.IsLoading)
            {
                scanner.Pause();
            }
            addManualBarcodeButton();

		}

        /// <summary>
        /// Undoes InitializeScanner on pause. RemoveViews(2, ChildCount-2) drops every child of the
        /// scanner view after the first two. The animation is then detached if it is still
        /// attached, the scan handler is removed and the scanner is stopped.
        /// </summary>
        private void DeInitializeScanner()
        {
            scannerView?.RemoveViews(2, scannerView.ChildCount-2);
            if (scanAnimationView.Parent != null)
            {
                scannerView.RemoveView(scanAnimationView);
            }

            scanner.OnScanned -= DidScanBarcode;
           
            scanner.Stop();
        }

        /// <summary>
        /// Inflates a 50 dp square button pinned to the bottom-left of the scanner view with 25 px
        /// margins; tapping it calls addManualBarcode.
        /// </summary>
        private void addManualBarcodeButton()
        {
            var button = (LinearLayout)this.LayoutInflater.Inflate(Resource.Layout.ManualBarcodeButton, null);
            button.SetBackgroundResource(Resource.Drawable.manual_barcode_background);
            var buttonWidth = convertDpToPixel(50);
            var layoutParams = new RelativeLayout.LayoutParams(buttonWidth, buttonWidth);
            layoutParams.AddRule(LayoutRules.AlignParentBottom);
            layoutParams.AddRule(LayoutRules.AlignParentLeft);
            layoutParams.BottomMargin = 25;
            layoutParams.LeftMargin = 25;
            button.SetOnClickListener(new ButtonOnClickListener(addManualBarcode));
            button.LayoutParameters = layoutParams;
            scannerView?.AddView(button);
            // Raises the button another 25 px on top of its bottom margin.
            button.TranslationY = -25;
          
        }
        /// <summary>
        /// Only users with useBasketCalculation get a BasketCalculation helper, whose
        /// ShouldPerformBasketCalculation flag is bound to the view model's. For everyone else
        /// basketCalculation stays null.
        /// </summary>
        private void AddBasketCalculation()
        {
            var shouldShowCalc = Shared.AppManager.instance.appUser.useBasketCalculation;
           
            if (shouldShowCalc)
            {
                basketCalculation = new BasketCalculation(this);
                this.CreateBinding(basketCalculation).For(bc => bc.ShouldPerformBasketCalculation).To<Shared.MainViewModel>(vm => vm.ShouldPerformBasketCalculation).Apply();
            }
        }

        private void checkoutClicked()
        {
            ViewModel.GoToCheckout();
            // Records whether the basket had items at the moment of the click.
            // UpdateListWithOfflineItems then leads to showErrorListPopup, which uses this flag to
            // decide whether to close the screen.
            clickedOnCheckout = ViewModel.ScannedItems.Count > 0;
            UpdateListWithOfflineItems();
         
        }

        /// <summary>
        /// Builds a centred label showing the active order id, anchored to the parent bottom with a
        /// 66 dp left margin. It reads activeOrder.id, so an active order must exist.
        /// </summary>
        private TextView GenerateAdminTextView()
        {
            TextView textView = new TextView(this);
            textView.Text = "Admin Mode - Order " + Shared.AppManager.instance.activeOrder.id;
            textView.SetTextColor(Color.AntiqueWhite);
            textView.TextAlignment = TextAlignment.Center;
            textView.TextSize = 15;
            RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            layoutParams.AddRule(LayoutRules.CenterHorizontal);
            layoutParams.AddRule(LayoutRules.AlignParentBottom);
            layoutParams.SetMargins(convertDpToPixel(66), 20, 0, 0);
            textView.LayoutParameters = layoutParams;
            
            return textView;
        }

        /// <summary>
        /// Scanner callback. It keeps the screen on while the item is processed (ScannerSleep
        /// clears the flag later) and closes the canScanItem gate before calling addItem.
        /// </summary>
        public void DidScanBarcode(object sender, SmartBarcode barcode)
        {
            if (canScanItem)
            {

                
                
                
                RunOnUiThread(() => Window.AddFlags(WindowManagerFlags.KeepScreenOn));
                canScanItem = false;
                addItem(barcode);
            }
           
        }
        /// <summary>
        /// Pauses the scanner first so no new callbacks arrive, starts the offline or normal
        /// refresh, and adds one unit of the code. About 30 ms after AddItem returns, the gate is
        /// reopened on the UI thread.
        /// </summary>
        private async void addItem(SmartBarcode barcode)
        {
            ScannerSleep();
            UpdateListWithOfflineItems();
            ViewModel.AddItem(barcode,1);

            await Task.Run(() =>
            {

                System.Threading.Thread.Sleep(30);
                RunOnUiThread(() => canScanItem = true);

            });
           
        }
        /// <summary>
        /// Pauses scanning after a scan and hides the animation. A background task waits 2.5 s and
        /// then polls every 500 ms until loading ends. If a spinner or popup is active, the scanner
        /// stays paused and only the keep-screen-on flag is cleared; otherwise the scanner resumes
        /// and the animation is shown again.
        /// </summary>
        public async void ScannerSleep()
		{
			
			scanner.Pause ();
			removeScanAnimation ();
            GC.Collect();
			await Task.Run(() =>
			{
                System.Threading.Thread.Sleep(2500);
               while (ViewModel.IsLoading) System.Threading.Thread.Sleep(500);
                // Leaving the scanner paused here hands the resume over to the popup's dismiss
                // listener or to ResumeScanning's drawer handler.
                if (activeSpinner == true || showsPopup)
                {
                    RunOnUiThread(() => Window.ClearFlags(WindowManagerFlags.KeepScreenOn));
                    return;
                }
                scanner.Resume();
                
                RunOnUiThread(() => {
                    
                    Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                    removeScanAnimation();
                    addScanAnimation();

                });
            });
		}
        /// <summary>
        /// Waits 1.5 s, then polls every 500 ms until loading ends, and then updates the UI on the
        /// UI thread. Offline shows the offline styling; online restores the normal styling and
        /// shows any item errors, which may finish the screen after checkout.
        /// </summary>
        public async override void UpdateListWithOfflineItems()
        {
            await Task.Run(() =>
            {
                System.Threading.Thread.Sleep(1500);
                while (ViewModel.IsLoading) System.Threading.Thread.Sleep(500);
                RunOnUiThread(() => {

                    if (Shared.BaseViewModel.isOffline)
                    {
                        setOfflineModeToScannerView();
                    } else {
                        setNormalModeToScannerView();
                        showErrorListPopup();
                        
                    }
                });
            });
        }

        /// <summary>
        /// Creates the offline label hidden (alpha 0 and Gone) at the top centre of the scanner
        /// view. setOfflineModeToScannerView makes it visible and fades it in.
        /// </summary>
        private void addOfflineModeTextView()
        {

            offlineTextView = new TextView(this);
            offlineTextView.Text = Resources.GetString(Resource.String.offlineModeDetectionText);
            RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            offlineTextView.TextAlignment = TextAlignment.Center;

            layoutParams.AddRule(LayoutRules.CenterHorizontal);
            layoutParams.AddRule(LayoutRules.AlignParentTop);
            offlineTextView.SetPadding(0, 30, 0, 0);
            offlineTextView.LayoutParameters = layoutParams;

            scannerView?.AddView(offlineTextView);
            offlineTextView.Alpha = 0;
            offlineTextView.Visibility = ViewStates.Gone;
  
        }
        private void setOfflineModeToScannerView()
        {
            scanAnimationView.SetBackgroundStrokeToOffline();
            offlineTextView.Visibility = ViewStates.Visible;
            offlineTextView.Animate().SetDuration(250).Alpha(1);
            // Clearing the flag here means an offline refresh never finishes the activity after
            // checkout, because showErrorListPopup is not reached on this path.
            clickedOnCheckout = false;

        }
        private void setNormalModeToScannerView()
        {
            scanAnimationView.SetBackgroundStrokeToNormal();
            // Fades the label to alpha 0 but leaves its visibility at Visible.
            offlineTextView.Animate().SetDuration(250).Alpha(0);
           
        }

        /// <summary>
        /// Logs only; it has no other effect.
        /// </summary>
        public void DidCancel()
		{
			Console.WriteLine ("Cancel was pressed.");
		}
		public void DidManualSearch(string text)
		{
			Console.WriteLine ("Search was used.");
		}

		/// <summary>
		/// Two presses within 1500 ms close every activity in the task. Example: a press at 0 ms
		/// shows the toast, and a press at 1000 ms gives a diff of 1000 ≤ 1500, so FinishAffinity
		/// runs. A press at 2000 ms instead shows the toast again and restarts the window.
		/// </summary>
		public override void OnBackPressed()
		{
			var currentTime = DateTime.Now;
			var diff = currentTime - lastPressTime;
			if (diff.TotalMilliseconds <= doublePressInterval_ms)
			{
				FinishAffinity();
				return;
			}
			Toast.MakeText(this, Resources.GetString(Resource.String.pressAgain), ToastLength.Short).Show();


			lastPressTime = currentTime;
		}


		/// <summary>
		/// The scanner must be initialised before the messenger subscription; OnPause undoes both.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();
            
            InitializeScanner ();
            ViewModel.SubscribeMessenger();
        }

        /// <summary>
        /// Closes the drawer before restart, then starts the scanner again, keeping it paused if a
        /// load is still running.
        /// </summary>
        protected override void OnRestart()
        {
            CloseDrawer();
            
            base.OnRestart();
			scanner.Start ();
			if (ViewModel.IsLoading)
			{
				scanner.Pause();
			}
		}

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void OnPause()
		{
			base.OnPause();
			DeInitializeScanner ();
            ViewModel.UnsubsribeMessenger();


        }
        /// <summary>
        /// Shrinks the cart counter text to 65% once it shows three or more characters. Example: a
        /// 20 dp base and text "100" give 13 sp; "99" keeps 20 sp.
        /// </summary>
        void updateTotalItemsSize()
        {
            var tvCartCounter = FindViewById<TextView>(Resource.Id.tvCartCounter);

            if (tvCartCounter != null)
            {
                // Divides the pixel dimension by density to get back the dp value.
                int originalDP = (int)(Resources.GetDimension(Resource.Dimension.navbarTotaltemsInCartText) / Resources.DisplayMetrics.Density);
                
                if (tvCartCounter.Text.Length >= 3)
                {
                    float newTextSize = originalDP * 0.65f;
                    
                    tvCartCounter.SetTextSize(Android.Util.ComplexUnitType.Sp, newTextSize);
                    return;
                }
                tvCartCounter.SetTextSize(Android.Util.ComplexUnitType.Sp, originalDP);
                
            }
        }
        /// <summary>
        /// Calls the base drawer handler directly, skipping this class's override that hides the
        /// animation and pauses the scanner. activeSpinner then keeps ScannerSleep from resuming.
        /// </summary>
        public void PauseScanning()
        {
            activeSpinner = true;
          
            base.OnDrawerOpened(mainDrawer);
        }

        public void ResumeScanning()
        {
            activeSpinner = false;
         
            base.OnDrawerClosed(mainDrawer);
        }

        /// <summary>
        /// Opens a quantity picker popup for the selected item. It runs only when no popup is open
        /// and the scan animation is visible. Scanning is paused until the popup is dismissed.
        /// </summary>
        public override void addListToMainView(ArrayAdapter<int> adapter, View v, Shared.ScannedItem selectedItem)
        {
            if (showsPopup == false && scanAnimationView.Visibility == ViewStates.Visible)
            {

        (_itemsListView as BindableGroupRecyclerView).CustomNotifyItemChanged(-1, -1);
                showsPopup = true;
                scanner.Pause();
                removeScanAnimation();
                
            Android.Widget.LinearLayout linearLayout = FindViewById<Android.Widget.LinearLayout>(Resource.Id.linearLayout2);
            var size = new Android.Graphics.Point();
            WindowManager.DefaultDisplay.GetRealSize(size);
             popUp = new PopupWindow(this);
            popUp.ContentView = LayoutInflater.Inflate(Resource.Layout.custom_spinner_view, null);
            var midHeight = 0;
            // Only an exact 16:9 screen centres the popup vertically. Example: 1920x1080 gives
            // midHeight 960, while 2160x1080 gives 2160/2.5 = 864.
            if ((double)size.Y/(double)size.X == (16.0/9.0))
            {
                midHeight = size.Y / 2;
            } else {
                midHeight = (int)(size.Y / 2.5);
            }

            // Horizontally the popup starts 27 dp left of screen centre, which centres its 55 dp
            // width.
            popUp.ShowAtLocation(linearLayout, GravityFlags.None, size.X / 2 - convertDpToPixel(27), midHeight);
            popUp.OutsideTouchable = false;
            popUp.Touchable = true;

   
            // The height runs from midHeight down to 8 dp above the screen bottom.
            popUp.Update(convertDpToPixel(55), size.Y- midHeight - convertDpToPixel(8));
            var listView = popUp.ContentView.FindViewById<Android.Widget.ListView>(Resource.Id.spinnerListView);
            listView.Adapter = adapter;
            // Scrolls to the row for the current quantity, 250 px from the top; a quantity of 3
            // selects row index 2.
            listView.SetSelectionFromTop(selectedItem.quantity - 1, 250);
            popUp.Focusable = true;
            popUp.Update();

            // On dismiss, the popup clears showsPopup, resumes the scanner and shows the animation
            // again.
            popUp.SetOnDismissListener(new PopupWindowOnDismissListener(()=> {
                showsPopup = false;
                scanner.Resume();
                addScanAnimation();
            }));
           
            listView.OnItemClickListener =  new ItemClickListener(popUp, ViewModel, selectedItem);
            }
        }

        /// <summary>
        /// Starts a basket calculation only if the previous one has finished and both total views
        /// exist. While it runs, the totals are replaced by an updating label with animated dots.
        /// After at most 13 s, or earlier once the view model reports completion, the calculation
        /// is marked finished and the totals fade back in.
        /// </summary>
        public async void startBasketCalculation()
        {
            
            if (ViewModel.FinishedBasketCalculation && totalPriceTextView != null && vatExcludedTextView != null)
            {
                ViewModel.CallBasketCalculation();
                setCellAlpha(0.3f);
                TextView updatingTotalsTv = FindViewById<TextView>(Resource.Id.updatingTotalsTextView);
                if (updatingTotalsTv != null)
                {
                    animateTotals(false);
                    await Task.Run(() =>
                    {
                        
                        DateTime startTime = DateTime.Now;
  
                        // Polls every 333 ms, so the 13 s limit allows about 39 polls.
                        while (new TimeSpan(DateTime.Now.Ticks - startTime.Ticks).TotalSeconds < 13)
                        {
                            System.Threading.Thread.Sleep(333);
                            if (ViewModel.FinishedBasketCalculation)
                            {
                                break;
                            }
                            RunOnUiThread(() => {
                                // Cycles the dots: each poll adds one, and once the text contains
                                // "..." it is reset to the localized label.
                                if (updatingTotalsTv.Text.Contains("..."))
                                {
                                    updatingTotalsTv.Text = Shared.LanguageUtils.LocalizedString("updatingTotals");
                                }
                                else
                                {
                                    updatingTotalsTv.Text += ".";
                                }
                            });
                        }
                        // Forces FinishedBasketCalculation true even when the 13 s limit ended the
                        // wait, so a later call can start a new calculation.
                        RunOnUiThread(() =>
                        {
                            ViewModel.FinishedBasketCalculation = true;
                            animateTotals(true);
                           
                        });
                    });
                }
            }
            
        }

        /// <summary>
        /// With false, the totals and their labels fade out and the updating label fades in over
        /// 150 ms; with true the reverse happens and any item errors are shown.
        /// </summary>
        private void animateTotals(bool isFinished)
        {
            var oldAlpha = isFinished ? 1f : 0f;
            var newAlpha = isFinished ? 0f : 1f;
            int duration = 150;
            TextView vatIncluded = FindViewById<TextView>(Resource.Id.vatIncluded);
            TextView vatExcluded = FindViewById<TextView>(Resource.Id.vatExcluded);
            TextView updatingTotal = FindViewById<TextView>(Resource.Id.updatingTotalsTextView);

            totalPriceTextView.Animate().SetDuration(150).Alpha(oldAlpha).Start();
                vatExcludedTextView.Animate().SetDuration(150).Alpha(oldAlpha).Start();
            vatIncluded.Animate().SetDuration(duration).Alpha(oldAlpha).Start();
            vatExcluded.Animate().SetDuration(duration).Alpha(oldAlpha).Start();
            updatingTotal.Animate().SetDuration(duration).Alpha(newAlpha).Start();
        

            setCellAlpha(1f);
            if (isFinished == true)
            {
                showErrorListPopup();
            }
        }

        /// <summary>
        /// Shows the active order's item errors in a dialog, or finishes the activity after a
        /// checkout click when no errors are shown. If a dialog is already open, new errors are
        /// appended to it.
        /// </summary>
        private void showErrorListPopup()
        {
            if (Shared.AppManager.instance.appUser != null && Shared.AppManager.instance.activeOrder != null)
            {

                if (Shared.AppManager.instance.activeOrder != null)
                {
                    var order = Shared.AppManager.instance.activeOrder;
                    var itemErrors = order.itemErrors;
                    if (itemErrors != null && itemErrors.Count > 0)
                    {
                        // Works on a copy, so clearing the order's itemErrors does not empty the
                        // list the adapter shows.
                        var errorList = new List<Shared.ItemErrorDto>(itemErrors);
                        if (itemErrorListAdapter != null)
                        {
                            itemErrorListAdapter.AddItems(errorList);
                            return;
                        }
                        // Clears the order's errors so the same errors are not reported by the
                        // next refresh.
                        itemErrors.Clear();
                       
                        (_itemsListView as BindableGroupRecyclerView).CustomNotifyItemChanged(-1, -1);
                        scanner.Pause();
                        showsPopup = true;
                        removeScanAnimation();
                        AlertDialog dialog = VersionCheck.CreateDialog(this);
                        
                        View dialogView = this.LayoutInflater.Inflate(Resource.Layout.errorItemList, null);
                        TextView titleTextView = dialogView.FindViewById<TextView>(Resource.Id.titleTextView);
                        Button okButton = dialogView.FindViewById<Button>(Resource.Id.okButton);
                        okButton.SetOnClickListener(new ButtonOnClickListener(dialog.Dismiss));
                        itemErrorListAdapter = new ItemErrorListAdapter(this, errorList);
                        ListView errorOfflineList = dialogView.FindViewById<ListView>(Resource.Id.errorOfflineListView);
                

                        errorOfflineList.Adapter = itemErrorListAdapter;
                        // On dismiss, drops the adapter so the next errors open a new dialog. It
                        // then clears both lists, resets the checkout flags, and resumes scanning.
                        // The activity is finished only if clickedOnCheckout is true at that
                        // moment.
                        DialogOnDismissListener onDismissListener = new DialogOnDismissListener(()=> {
                            itemErrorListAdapter = null;
                            errorList.Clear();
                            itemErrors.Clear();
                            ViewModel.didClickedOnCheckout = false;
                            showsPopup = false;
                            scanner.Resume();
                            addScanAnimation();
                            if (clickedOnCheckout)
                            {
                                this.Finish();
                            }
                        });
                        dialog.SetOnDismissListener(onDismissListener);
                        dialog.SetCanceledOnTouchOutside(false);
                        dialog.SetView(dialogView);
                        // Lays out the dialog content right to left.
                        dialogView.LayoutDirection = LayoutDirection.Rtl;
                        dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                        dialog.Show();
                    } else {
                        ViewModel.didClickedOnCheckout = false;
                        if (clickedOnCheckout && ViewModel.ScannedItems.Count > 0)
                        {
                            this.Finish();
                        }
                    }
                }
            } else
            {
                if (clickedOnCheckout && ViewModel.ScannedItems.Count > 0)
                {
                    this.Finish();
                }
            }
            
            // Resets the checkout flag on every path that reaches this line. The append path
            // returns earlier and leaves it unchanged.
            clickedOnCheckout = false;

        }


        private void setCellAlpha(Single alpha)
        {
        }

        /// <summary>
        /// Posts the change to the UI thread, so it can be called from ScannerSleep's background
        /// task.
        /// </summary>
        protected void removeScanAnimation()
        {
            RunOnUiThread(() => {
                scanAnimationView.Visibility = ViewStates.Gone;
            });
        }

        protected void addScanAnimation()
        {
            RunOnUiThread(() => {
                scanAnimationView.Visibility = ViewStates.Visible;
            });
        }

        /// <summary>
        /// Opening the drawer hides the animation and pauses the scanner.
        /// </summary>
        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            (_itemsListView as BindableGroupRecyclerView).CustomNotifyItemChanged(-1, -1);
            scanAnimationView.Visibility = ViewStates.Gone;
            scanner.Pause();
        }

        /// <summary>
        /// Closing the drawer shows the animation and resumes the scanner without checking
        /// showsPopup or activeSpinner.
        /// </summary>
        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            scanAnimationView.Visibility = ViewStates.Visible;
            scanner.Resume();
        }
    }
}
