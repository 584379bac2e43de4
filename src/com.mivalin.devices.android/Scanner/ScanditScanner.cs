using System;
using System.Collections.Generic;
using com.mivalin.devices.api;
using Scandit;

namespace com.mivalin.devices.android.Scanner
{
	// IScanner on the Scandit camera SDK. Scandit is licensed: Init hands the licence key to its picker,
	// and with a key Scandit refuses the camera never scans.
	public class ScanditScanner : IScanner
	{
		public EventHandler<SmartBarcode> OnScanned { get; set; }

		private BarcodePicker picker;

		public void Init(string license)
		{
			picker = new BarcodePicker(Android.App.Application.Context, license);
			if (!picker.Licensed)
			{
				Console.WriteLine("Mivalin - Scandit - licence key refused, the camera will not scan");
			}
		}

		public void SetTypes(List<BarcodeType> types)
		{
			// no symbology to set: a picker whose licence was refused scans none
		}

		public void Start()
		{
			// Init must come first, because picker is only made there.
			picker.StartScanning();
		}

		public void Stop()
		{
			picker.StopScanning();
		}

		public void Pause()
		{
			// Pause stops scanning just as Stop does, and Resume starts again.
			picker.StopScanning();
		}

		public void Resume()
		{
			picker.StartScanning();
		}

		public object GetScannerView()
		{
			return picker;
		}
	}
}
