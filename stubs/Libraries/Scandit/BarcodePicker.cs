// Stand-in for the Scandit barcode SDK (a licensed camera scanner): the camera view that ScanditScanner embeds.
// Its licence check refuses every app key, the app's default too (no licence can be had here, and none is made),
// so the picker never starts scanning and never reports a barcode.
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Scandit
{
	public class BarcodePicker : RelativeLayout
	{
		public BarcodePicker(Context context, string appKey) : base(context)
		{
			Licensed = LicenseAccepts(appKey);
			AddView(new View(context));	// the camera preview
			AddView(new View(context));	// the viewfinder drawn over it
		}

		// Scandit accepts only a key it has licensed; there is none here.
		private static bool LicenseAccepts(string appKey)
		{
			return false;
		}

		public bool Licensed { get; private set; }

		public bool IsScanning { get; private set; }

		public void StartScanning()
		{
			IsScanning = Licensed;
		}

		public void StopScanning()
		{
			IsScanning = false;
		}
	}
}
