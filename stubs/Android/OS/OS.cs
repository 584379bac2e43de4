// A stand-in for the Android host: `Android.OS` (the main looper and its handlers post onto the host's
// one main-thread queue; the device answers as a Lollipop-or-later phone).
using System;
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
}
