// A stand-in for the Android host: `Android.OS` (the main looper and its handlers post onto the host's
// one main-thread queue; an async task works on a worker thread and reports on the main thread; the
// device answers as a Lollipop-or-later phone; strict mode checks nothing).
using System;
using System.Threading.Tasks;
using Android.StandIn;

namespace Android.OS
{
	public class Looper : Java.Lang.Object
	{
		public static Looper MainLooper { get; } = new Looper();
		public static Looper MyLooper() => MainLooper;
	}

	public class Handler : Java.Lang.Object
	{
		public Handler() { }

		public Handler(Looper looper) { }

		public bool Post(Action action)
		{
			Host.Post(action);
			return true;
		}

		public bool PostDelayed(Action action, long delayMillis)
		{
			Host.Post(action, delayMillis);
			return true;
		}
	}

	public enum BuildVersionCodes
	{
		Kitkat = 19,
		Lollipop = 21,
		LollipopMr1 = 22,
		M = 23,
		N = 24,
		NMr1 = 25,
		O = 26
	}

	public static class Build
	{
		public static class VERSION
		{
			public static BuildVersionCodes SdkInt => BuildVersionCodes.NMr1;
		}

		public static string Model => "StandIn";

		public static string Manufacturer => "MivaLin";
	}

	public class Bundle : Java.Lang.Object
	{
	}

	public enum BatteryStatus
	{
		Charging = 2,
		Discharging = 3,
		Full = 5
	}

	public enum BatteryPlugged
	{
		Ac = 1,
		Usb = 2,
		Wireless = 4
	}

	/// <summary>OnPreExecute, then RunInBackground on a worker thread, its progress and OnPostExecute on the main thread.</summary>
	public abstract class AsyncTask<TParams, TProgress, TResult> : Java.Lang.Object
	{
		protected virtual void OnPreExecute() { }
		protected abstract TResult RunInBackground(params TParams[] @params);
		protected virtual void OnProgressUpdate(params TProgress[] values) { }
		protected virtual void OnPostExecute(TResult result) { }

		protected void PublishProgress(params TProgress[] values)
		{
			Host.Post(() => OnProgressUpdate(values));
		}

		public AsyncTask<TParams, TProgress, TResult> Execute(params TParams[] @params)
		{
			OnPreExecute();
			Host.OperationStarted();
			Task.Run(() =>
			{
				try
				{
					var result = RunInBackground(@params);
					Host.Post(() => OnPostExecute(result));
				}
				catch (Exception e)
				{
					Host.Post(() => throw new InvalidOperationException("an async task failed", e));
				}
				finally
				{
					Host.OperationCompleted();
				}
			});
			return this;
		}
	}

	public static class StrictMode
	{
		public static void SetVmPolicy(VmPolicy policy) { }

		public class VmPolicy : Java.Lang.Object
		{
			public class Builder : Java.Lang.Object
			{
				public VmPolicy Build() => new VmPolicy();
			}
		}
	}
}
