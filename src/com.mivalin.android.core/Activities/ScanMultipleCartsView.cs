/*
 * Runs a screen that scans several carts: every barcode the camera scanner reads goes to the view
 * model's DidScanBarcode. The scanner view is attached and DidScanBarcode subscribed on resume,
 * then detached, unsubscribed and stopped on pause. After each scan, ScannerSleep pauses scanning
 * and resumes it once IsLoading clears, without checking any finished state. The buttons layout's
 * ReverseHidden is bound to the view model's CartsCount, so the buttons update as carts are added.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Telecom;
using Android.Graphics.Drawables;
using com.mivalin.devices.api;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.ViewModels;
using Shared;
using Cirrious.MvvmCross.Binding.BindingContext;
using System.Threading;

namespace com.mivalin.android.core
{
	[Activity(Label = "ScanMultipleCartsView",ScreenOrientation = ScreenOrientation.Portrait)]
	public partial class ScanMultipleCartsView : MenuableActivity<ScanMultipleCartsViewModel>
	{
		IScanner scanner;
		RelativeLayout scannerView;
		ScanAnimation scanAnimationView;

		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();

			SetContentView(Resource.Layout.scanMultipleCartRootView);

			setNavBar();

			this.overrideFonts(false, this.FindViewById<ViewGroup>(Resource.Id.constraintLayout1));
			this.overrideFonts(false, this.FindViewById<ViewGroup>(Resource.Id.navBarLayout));
			this.overrideFonts(true, this.FindViewById<ViewGroup>(Resource.Id.buttonsLayout));
			this.overrideFonts(true,this.FindViewById<TextView>(Resource.Id.numberOfCartsTextView));
				
			scanner = Mvx.Resolve<IScanner>();
			scannerView = scanner.GetScannerView() as RelativeLayout;

			List<MenuComponent> componnets;
			if (AppManager.instance.activeOrder == null)
				componnets = ViewModel.noOrderComponnets;
			else
				componnets = ViewModel.orderExistsComponnets;

			HandleMenu(componnets);
			CustomLinearLayout buttonsLayout  = this.FindViewById<CustomLinearLayout>(Resource.Id.buttonsLayout);

			// Bind custom layout reverse 
			this.CreateBinding(buttonsLayout).For(si => si.ReverseHidden).To<ScanMultipleCartsViewModel>(vm => vm.CartsCount).Apply();
		}
			
		void InitializeScanner()
		{
			handleScannerView();
			scanner.SetTypes(new List<BarcodeType> { BarcodeType.Vertical128 });
			scanner.OnScanned += DidScanBarcode;
			AskCameraPermissionIfNeeded(scanner);
		}

		private void handleScannerView()
		{
			LinearLayout scanAreaLayout = (LinearLayout)this.FindViewById(Resource.Id.scanAreaLinearLayout);

			if (scannerView == null)
			{
				scanAreaLayout.Visibility = ViewStates.Gone; // hide camera
				LinearLayout scanAreaWrapper = this.FindViewById<LinearLayout>(Resource.Id.scanAreaWrapper);
				scanAreaWrapper.Visibility = ViewStates.Gone; // hide scan area border
			}
			else 
			{
				// A view can have only one parent, so the shared scanner view is detached before
				// it is added here.
				if (scannerView.Parent != null)
				{
					((scannerView.Parent) as LinearLayout).RemoveView(scannerView);
				}
				scanAreaLayout.AddView(scannerView);
				scanAnimationView = new ScanAnimation(this);
				scannerView.AddView(scanAnimationView);
			}

		}

		void DeInitializeScanner()
		{
			// Keeps the first two children of the scanner view and strips the rest; the animation
			// is removed separately below if it was not among them.
			scannerView?.RemoveViews(2, scannerView.ChildCount - 2);
			if (scanAnimationView?.Parent != null)
			{
				scannerView.RemoveView(scanAnimationView);
			}
			// Prevents duplicate handlers, since every resume subscribes again.
			scanner.OnScanned -= DidScanBarcode;
			scanner.Stop();
		}

		public async void DidScanBarcode(object sender, SmartBarcode barcode)
		{
			// ScannerSleep is async void and is not awaited. Its pause and hide run at once,
			// before its first await, so scanning is already stopped when the view model call
			// starts, and the two then run side by side.
			ScannerSleep();
			await ViewModel.DidScanBarcode(barcode);
		}

		void ShowScanAnimation(bool show)
		{
			if (scanAnimationView == null)
				return;
			scanAnimationView.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
		}

		public async void ScannerSleep()
		{
			scanner.Pause();
			RunOnUiThread(() =>
			{
				ShowScanAnimation(false);
			});
			// Waits 500 ms, then polls IsLoading every 500 ms before resuming. For example, a 1.2
			// s load resumes scanning about 1.5 s after the scan.
			await Task.Run(() =>
		   {
			   Thread.Sleep(500);
			   while (ViewModel.IsLoading)
			   {
				   Thread.Sleep(500);
			   }
			   scanner.Resume();
			   RunOnUiThread(() =>
			   {
				   ShowScanAnimation(true);
			   });
		   });
			// Runs only after the wait task has finished, so each scan forces a garbage collection
			// once scanning has resumed.
			System.GC.Collect();
		}



		public override void OnBackPressed()
		{
			// Back delegates navigation to the view model instead of finishing the activity.
			ViewModel.GoBack();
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
			ShowScanAnimation(false);
			scanner.Pause();
		}

		public override void OnDrawerClosed(View drawerView)
		{
			base.OnDrawerClosed(drawerView);
			ShowScanAnimation(true);
			scanner.Resume();
		}


	}
}
