// A stand-in for the Android host: broadcast receivers registered at run time, intent filters, component
// names and the content resolver. The device is unplugged and discharging: registering for the battery
// broadcast answers that sticky intent (and delivers it), and whoever hosts the app may send another.
using System.Collections.Generic;
using System.Linq;
using Android.StandIn;

namespace Android.Content
{
	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		static readonly List<KeyValuePair<BroadcastReceiver, IntentFilter>> registered = new List<KeyValuePair<BroadcastReceiver, IntentFilter>>();

		static BroadcastReceiver()
		{
			Host.ResetRequested += () => { lock (registered) registered.Clear(); };
		}

		public abstract void OnReceive(Context context, Intent intent);

		internal static Intent Register(Context context, BroadcastReceiver receiver, IntentFilter filter)
		{
			lock (registered)
				registered.Add(new KeyValuePair<BroadcastReceiver, IntentFilter>(receiver, filter));
			var sticky = filter.Actions.Contains(Intent.ActionBatteryChanged) ? BatteryIntent() : null;
			if (sticky != null && receiver != null)
				Host.Post(() => receiver.OnReceive(context, sticky));
			return sticky;
		}

		internal static void Deliver(Context context, Intent intent)
		{
			List<BroadcastReceiver> receivers;
			lock (registered)
				receivers = registered.Where(r => r.Key != null && r.Value.Actions.Contains(intent.Action)).Select(r => r.Key).ToList();
			foreach (var r in receivers)
				Host.Post(() => r.OnReceive(context, intent));
		}

		static Intent BatteryIntent() => new Intent(Intent.ActionBatteryChanged)
			.PutExtra("status", (int)Android.OS.BatteryStatus.Discharging)
			.PutExtra("plugged", 0)
			.PutExtra("level", 100)
			.PutExtra("scale", 100);
	}

	public class IntentFilter : Java.Lang.Object
	{
		public IntentFilter(string action) { Actions.Add(action); }

		internal List<string> Actions { get; } = new List<string>();
	}

	public class ComponentName : Java.Lang.Object
	{
		public ComponentName(string packageName, string className) { PackageName = packageName; }

		public ComponentName(Context context, Java.Lang.Class cls) { PackageName = context.PackageName; Class = cls; }

		public string PackageName { get; }

		internal Java.Lang.Class Class { get; }
	}

	public class ContentResolver : Java.Lang.Object
	{
		internal static readonly ContentResolver Instance = new ContentResolver();
	}
}
