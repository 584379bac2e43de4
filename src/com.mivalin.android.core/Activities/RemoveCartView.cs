/*
 * Runs a screen that removes a cart: each barcode the device camera scanner reads is passed to the
 * view model's RemoveCart. OnViewModelSet builds the layout, nav bar, fonts and menu, and resolves
 * the scanner once. OnResume attaches the scanner view and subscribes DidScanBarcode, and OnPause
 * detaches and stops it, so the two must stay paired. After each scan, scanning is paused until
 * the removal is done and loading has cleared, and it resumes only if the view model has not
 * Finished.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.OS;
using com.mivalin.devices.api;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using Shared;

namespace com.mivalin.android.core
{
	[Activity(Label = "RemoveCartView",ScreenOrientation = ScreenOrientation.Portrait)]
	public class RemoveCartView : MenuableActivity<RemoveCartViewModel>
	{
		IScanner scanner;
		RelativeLayout scannerView;
		ScanAnimation scanAnimationView;

		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();

			SetContentView(Resource.Layout.removeCartRootView);

			setNavBar();

			this.overrideFonts(false, this.FindViewById<ViewGroup>(Resource.Id.constraintLayout1));
			this.overrideFonts(false, this.FindViewById<ViewGroup>(Resource.Id.navBarLayout));
			this.overrideFonts(true, this.FindViewById<Button>(Resource.Id.cancelButton));

			scanner = Mvx.Resolve<IScanner>();
			scannerView = scanner.GetScannerView() as RelativeLayout;

			// The menu shown depends on whether an active order exists when the screen is built;
			// it is not refreshed if the order changes later.
			List<MenuComponent> componnets;
			if (AppManager.instance.activeOrder == null)
				componnets = ViewModel.noOrderComponnets;
			else
				componnets = ViewModel.orderExistsComponnets;

			HandleMenu(componnets);
			string language = LanguageUtils.GetLanguage();
			// Boolean.Parse throws if the configured value is not "true" or "false"
			// (case-insensitive), so this setting must always be present and well formed.
			bool showMinimalOptions = Boolean.Parse(AppConfiguration.Instance.GetConfigForKey(AppConfiguration.Instance.showMinimalMenuOnly));
			if (!showMinimalOptions){
				// "he" and "iw" are both codes for Hebrew, so either one switches the cancel
				// button to its right-to-left background.
				if (language == "he" || language == "iw")
				{
					Button cancelButton = this.FindViewById<Button>(Resource.Id.cancelButton);
					cancelButton.SetBackgroundResource(Resource.Drawable.button_multicart_cancel_background_RTL);
				}
			}
		}

		private void setNavBar()
		{
			RelativeLayout backButton = FindViewById<RelativeLayout>(Resource.Id.backLayout);
			backButton.SetOnClickListener(new ButtonOnClickListener(() =>
			{
				var dispatcher = Mvx.Resolve<IMvxViewDispatcher>();
				// With no active order the null-conditional comparison is false, so it falls to
				// the else branch and opens the scan-cart screen; only an order with at least one
				// cart goes to DidScanCart.
				if (AppManager.instance.activeOrder?.carts.Count > 0)
				{
					Mvx.Resolve<ILocalizationUtil>().DidScanCart();
				}
				else
				{
					dispatcher.ShowViewModel(MvxViewModelRequest<ScanCartViewModel>.GetDefaultRequest());	
				}
			}));

			// hide checkout button + totalAmountTextView
			var totalVatIncludedTextView = this.FindViewById<CurrencyTextView>(Resource.Id.totalVatIncludedTextView);
			totalVatIncludedTextView.Visibility = ViewStates.Gone;
			var titleTextView = this.FindViewById<TextView>(Resource.Id.titleTextView);
			titleTextView.Visibility = ViewStates.Gone;
			var doneTextView = this.FindViewById<TextView>(Resource.Id.doneTextView);
			doneTextView.Text = Shared.LanguageUtils.LocalizedString("closeCart");
			// show or hide dividers
			ITopNavBarView navBarView = Mvx.Resolve<ITopNavBarView>();
			View menuSeparator = this.FindViewById<View>(Resource.Id.separatorMenu);
			View backSeparator = this.FindViewById<View>(Resource.Id.separatorBack);
			// The separators follow whichever ITopNavBarView is registered; with DefaultTopNavBar
			// both are hidden.
			menuSeparator.Visibility = navBarView.GetMenuSeparatorViewStates();
			backSeparator.Visibility = navBarView.GetBackSeparatorViewStates();
		}

		void InitializeScanner()
		{
			handleScannerView();
			// Only Vertical128 barcodes are accepted on this screen.
			scanner.SetTypes(new List<BarcodeType> { BarcodeType.Vertical128 });
			scanner.OnScanned += DidScanBarcode;
			AskCameraPermissionIfNeeded(scanner);
		}

		private void handleScannerView()
		{
			LinearLayout scanAreaLayout = (LinearLayout)this.FindViewById(Resource.Id.scanAreaLinearLayout);

			// The scanner view is null when GetScannerView returns nothing or something that is
			// not a RelativeLayout, and then the camera area and its border are hidden instead.
			if (scannerView == null)
			{
				scanAreaLayout.Visibility = ViewStates.Gone; // hide camera
				LinearLayout scanAreaWrapper = this.FindViewById<LinearLayout>(Resource.Id.scanAreaWrapper);
				scanAreaWrapper.Visibility = ViewStates.Gone; // hide scan area border
			}
			else 
			{
				// The scanner view is shared and may still sit in another screen's layout; Android
				// throws if a view that already has a parent is added again, so it is detached
				// first.
				if (scannerView.Parent != null)
				{
					((scannerView.Parent) as LinearLayout).RemoveView(scannerView);
				}
				scanAreaLayout.AddView(scannerView);
				// A new ScanAnimation is created on every resume, and DeInitializeScanner removes
				// it again on pause.
				scanAnimationView = new ScanAnimation(this);
				scannerView.AddView(scanAnimationView);
			}

		}

		void DeInitializeScanner()
		{
			// Keeps the scanner view's first two children and removes everything after them; for
			// example, with 3 children it removes one view at index 2. The parent check below
			// skips a second removal if the animation was already among them.
			scannerView?.RemoveViews(2, scannerView.ChildCount - 2);
			if (scanAnimationView?.Parent != null)
			{
				scannerView.RemoveView(scanAnimationView);
			}
			// InitializeScanner subscribes on every resume, so unsubscribing here keeps one
			// handler per visit instead of stacking duplicates.
			scanner.OnScanned -= DidScanBarcode;
			scanner.Stop();
		}

		public async void DidScanBarcode(object sender, SmartBarcode barcode)
		{
			// Pausing first stops a second scan from starting another removal while this one is
			// still running.
			ScannerSleep();
			await ViewModel.RemoveCart(barcode);
			// Runs on a thread-pool thread: it waits 2.5 s, then polls IsLoading every 0.5 s. For
			// example, if loading ends 3.2 s after the removal returns, scanning is re-evaluated
			// at 3.5 s. The animation is shown through RunOnUiThread because this is not the UI
			// thread.
			await Task.Run(() =>
		   {
			   System.Threading.Thread.Sleep(2500);
			   while (ViewModel.IsLoading)
			   {
				   System.Threading.Thread.Sleep(500);
			   }

			   if (!ViewModel.Finished)
			   {
				   scanner.Resume();
				   RunOnUiThread(() =>
				   {
					   ShowScanAnimation(true);
				   });
			   }
		   });
		}

		public void ScannerSleep()
		{
			scanner.Pause();
			RunOnUiThread(() =>
			{
				ShowScanAnimation(false);
			});  
			// Forces a full garbage collection every time scanning is paused.
			System.GC.Collect();
		}

		void ShowScanAnimation(bool show)
		{
			// Null when there is no scanner view, so the animation calls are skipped.
			if (scanAnimationView == null)
				return;
			scanAnimationView.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
		}

		public override void OnBackPressed()
		{
			// Back runs the view model's GoCancel command instead of the default finish.
			this.ViewModel.GoCancel.Execute();
		}   

		protected override void OnResume()
		{
			base.OnResume();

			InitializeScanner();
		}

		protected override void OnPause()
		{
			base.OnPause();
			DeInitializeScanner();
		}

		public override void OnDrawerOpened(View drawerView)
		{
			base.OnDrawerOpened(drawerView);
			this.ShowScanAnimation(false);
			// While the side drawer is open, scanning is paused and the animation hidden;
			// OnDrawerClosed reverses both.
			this.scanner.Pause();
		}

		public override void OnDrawerClosed(View drawerView)
		{
			base.OnDrawerClosed(drawerView);
			this.ShowScanAnimation(true);
			this.scanner.Resume();
		}

	}
}
