/*
 * A shared base plus two screens that differ only in which view model's GetWeight receives the
 * barcode. The base resolves the scanner once, when the view model is set. On resume it limits the
 * scanner to CODE128, subscribes DidScanBarcode and starts it; on pause it unsubscribes and stops
 * it, so a screen in the background gets no scans.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Cirrious.CrossCore;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.android.core
{
	// Scanning the box's barcode reads the weight on it; saving keeps it (the cart's weight, or the item's sample).
	public abstract class GarnonoBoxParentView<TViewModel> : BaseView<TViewModel> where TViewModel : GarnonoBoxParentViewModel
	{
		IScanner scanner;

		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();
			SetContentView(Resource.Layout.samplingBox);
			scanner = Mvx.Resolve<IScanner>();
		}

		protected abstract void GetWeight(string boxBarcode);

		void DidScanBarcode(object sender, SmartBarcode barcode)
		{
			GetWeight(barcode.Data);
		}

		protected override void OnResume()
		{
			base.OnResume();
			// The types are set again on every resume, before listening starts.
			scanner.SetTypes(new List<BarcodeType> { BarcodeType.CODE128 });
			scanner.OnScanned += DidScanBarcode;
			scanner.Start();
		}

		protected override void OnPause()
		{
			base.OnPause();
			scanner.OnScanned -= DidScanBarcode;
			scanner.Stop();
		}
	}

	[Activity(Label = "GarnonoBoxView", ScreenOrientation = ScreenOrientation.Portrait)]
	public class GarnonoBoxView : GarnonoBoxParentView<GarnonoBoxViewModel>
	{
		protected override void GetWeight(string boxBarcode)
		{
			ViewModel.GetWeight(boxBarcode);
		}
	}

	[Activity(Label = "GarnonoBoxItemView", ScreenOrientation = ScreenOrientation.Portrait)]
	public class GarnonoBoxItemView : GarnonoBoxParentView<GarnonoBoxItemViewModel>
	{
		protected override void GetWeight(string boxBarcode)
		{
			ViewModel.GetWeight(boxBarcode);
		}
	}
}
