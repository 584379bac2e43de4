// Stands in for Symbol.XamarinEMDK (Zebra device SDK): the barcode scanner, whose scans come from whoever hosts the app through ScanTrigger.Scan.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.StandIn;

namespace Symbol.XamarinEMDK.Barcode
{
	/// <summary>Not an EMDK API: the host's hand on the device's trigger.</summary>
	public static class ScanTrigger
	{
		/// <summary>Scans a barcode with every enabled scanner that has a read pending; false when none was reading.</summary>
		public static bool Scan(string data, ScanDataCollection.LabelType labelType = ScanDataCollection.LabelType.Code128)
		{
			Scanner[] scanners;
			lock (Scanner.Live)
				scanners = Scanner.Live.ToArray();
			return scanners.Count(s => s.Deliver(data, labelType)) > 0;
		}
	}

	public class BarcodeManager : Java.Lang.Object
	{
		readonly List<Scanner> scanners = new List<Scanner>();

		public IList<ScannerInfo> SupportedDevicesInfo { get; } = new List<ScannerInfo> { new ScannerInfo() };

		/// <summary>
		/// scannerInfo is ignored and each call makes a new Scanner in this stub, unlike EMDK,
		/// which returns the scanner that the given info names.
		/// </summary>
		public Scanner GetDevice(ScannerInfo scannerInfo)
		{
			var scanner = new Scanner();
			scanners.Add(scanner);
			return scanner;
		}

		internal void Release()
		{
			foreach (var scanner in scanners)
				scanner.Release();
			scanners.Clear();
		}
	}

	public class ScannerInfo : Java.Lang.Object
	{
	}

	public class Scanner : Java.Lang.Object
	{
		internal static readonly List<Scanner> Live = new List<Scanner>();
		ScannerConfig config = new ScannerConfig();
		bool enabled;

		static Scanner()
		{
			Host.ResetRequested += () => { lock (Live) Live.Clear(); };
		}

		internal Scanner()
		{
			lock (Live)
				Live.Add(this);
		}

		public enum TriggerTypes { Hard }

		public TriggerTypes TriggerType { get; set; }

		public bool IsReadPending { get; private set; }

		public event EventHandler<DataEventArgs> Data;

		public event EventHandler<StatusEventArgs> Status;

		public void Enable() { enabled = true; }

		public void Disable() { enabled = false; IsReadPending = false; }

		public void Read()
		{
			if (!enabled)
				throw new ScannerException("The scanner is not enabled");
			IsReadPending = true;
		}

		public void CancelRead() { IsReadPending = false; }

		public void Release()
		{
			Disable();
			lock (Live)
				Live.Remove(this);
		}

		public ScannerConfig GetConfig() => config;

		public void SetConfig(ScannerConfig config) { this.config = config; }

		internal bool Deliver(string data, ScanDataCollection.LabelType labelType)
		{
			if (!enabled || !IsReadPending)
				return false;
			IsReadPending = false;
			Host.Post(() =>
			{
				Data?.Invoke(this, new DataEventArgs(new ScanDataCollection(new ScanDataCollection.ScanData(data, labelType))));
				// Status here only ever reports Idle, after a delivered scan; Enable, Read and
				// Disable raise no Status in this stub, unlike EMDK, which also reports states
				// such as Waiting and Scanning.
				Status?.Invoke(this, new StatusEventArgs(new StatusData(StatusData.ScannerStates.Idle)));
			});
			return true;
		}

		public class DataEventArgs : EventArgs
		{
			public DataEventArgs(ScanDataCollection p0) { P0 = p0; }
			public ScanDataCollection P0 { get; }
		}

		public class StatusEventArgs : EventArgs
		{
			public StatusEventArgs(StatusData p0) { P0 = p0; }
			public StatusData P0 { get; }
		}
	}

	public class ScannerException : Java.Lang.Exception
	{
		public ScannerException(string message) : base(message) { }
	}

	public class ScannerConfig : Java.Lang.Object
	{
		public DecoderParameters DecoderParams { get; } = new DecoderParameters();

		public class DecoderParameters : Java.Lang.Object
		{
			public readonly BaseDecoder Code128 = new BaseDecoder(), DataMatrix = new BaseDecoder(), Ean13 = new BaseDecoder(), Ean8 = new BaseDecoder(),
				Gs1Databar = new BaseDecoder(), Gs1DatabarExp = new BaseDecoder(), Gs1DatabarLim = new BaseDecoder(), I2of5 = new BaseDecoder(),
				Pdf417 = new BaseDecoder(), QrCode = new BaseDecoder(), Upca = new BaseDecoder(), Upce0 = new BaseDecoder();

			public class BaseDecoder : Java.Lang.Object
			{
				public bool Enabled { get; set; } = true;
			}
		}
	}

	public enum ScannerResults { Success }

	public class ScanDataCollection : Java.Lang.Object
	{
		readonly IList<ScanData> scanData;

		public enum LabelType { Code128, Datamatrix, Ean13, Ean8, Gs1Databar, Gs1DatabarExp, Gs1DatabarLim, I2of5, Pdf417, Qrcode, Upca, Upce0, Upce1 }

		internal ScanDataCollection(params ScanData[] scanData) { this.scanData = scanData; }

		/// <summary>
		/// A fixed Success in this stub, unlike EMDK, which can report other ScannerResults for a
		/// failed or canceled read.
		/// </summary>
		public ScannerResults Result => ScannerResults.Success;

		public IList<ScanData> GetScanData() => scanData;

		public class ScanData : Java.Lang.Object
		{
			internal ScanData(string data, LabelType labelType)
			{
				Data = data;
				LabelType = labelType;
			}

			public string Data { get; }
			public LabelType LabelType { get; }
		}
	}

	public class StatusData : Java.Lang.Object
	{
		public enum ScannerStates { Idle }

		internal StatusData(ScannerStates state) { State = state; }

		public ScannerStates State { get; }
	}
}
