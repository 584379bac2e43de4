// A stand-in for the Android host: contexts (assets, cache folders, system services), intents and in-memory
// shared preferences.
using System;
using System.Collections.Generic;
using Android.Content.Res;
using Android.StandIn;

namespace Android.Content
{
	public enum FileCreationMode
	{
		Private = 0
	}

	public class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method";
		public const string LayoutInflaterService = "layout_inflater";
		public const string ActivityService = "activity";
		public const string WindowService = "window";
		public const string JobSchedulerService = "jobscheduler";

		public virtual Resources Resources => Resources.Instance;

		public virtual Context ApplicationContext => Android.App.Application.Context;

		public virtual string PackageName => "com.mivalin.android";

		public virtual void StartActivity(Intent intent)
		{
			Host.StartActivity(intent);
		}

		/// <summary>Delivers the intent to the receivers registered for its action (on the main thread) and records it.</summary>
		public virtual void SendBroadcast(Intent intent)
		{
			lock (Host.SentIntents) Host.SentIntents.Add(intent);
			BroadcastReceiver.Deliver(this, intent);
		}

		public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			// The mode is ignored and the preferences live only in memory here, unlike Android,
			// which keeps each named set in a file.
			return SharedPreferences.Named(name);
		}

		public ISharedPreferences GetSharedPreferences(string name, int mode)
		{
			return SharedPreferences.Named(name);
		}

		public virtual Java.Lang.Object GetSystemService(string name)
		{
			switch (name)
			{
				case LayoutInflaterService:
					return Android.Views.LayoutInflater.From(this);
				case InputMethodService:
					return new Android.Views.InputMethods.InputMethodManager();
				case ActivityService:
					return new Android.App.ActivityManager();
				case WindowService:
					return Android.Views.WindowManager.Instance;
				case JobSchedulerService:
					return Android.App.Job.JobScheduler.Instance;
				// Only the five names above give a service in this stub; Android also answers many
				// other service names.
				default:
					return null;
			}
		}

		public AssetManager Assets => AssetManager.Instance;

		public Resources.Theme Theme => Resources.Theme.Instance;

		public ContentResolver ContentResolver => ContentResolver.Instance;

		/// <summary>
		/// Every colour resource comes back opaque black in this stub, unlike Android, which
		/// returns the colour the resource defines.
		/// </summary>
		public Android.Graphics.Color GetColor(int id) => Resources.GetColor(id);

		public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs) => new TypedArray(set, attrs);

		/// <summary>The app's cache folder: a real folder under the machine's temporary folder.</summary>
		public Java.IO.File CacheDir => Java.IO.File.Folder("cache");

		public Java.IO.File ExternalCacheDir => Java.IO.File.Folder("external-cache");

		/// <summary>
		/// The configuration is ignored and this same context comes back, unlike Android, which
		/// returns a new context whose resources follow the given configuration.
		/// </summary>
		public Context CreateConfigurationContext(Configuration overrideConfiguration) => this;

		/// <summary>Registers the receiver for the filter's actions; returns the sticky intent of such an action, if any.</summary>
		public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => BroadcastReceiver.Register(this, receiver, filter);

		public string GetString(int resId) => Resources.GetString(resId);
	}

	public class ContextWrapper : Context
	{
		public ContextWrapper() { }

		public ContextWrapper(Context baseContext) { BaseContext = baseContext; }

		public virtual Context BaseContext { get; protected set; }
	}

	public class Intent : Java.Lang.Object
	{
		readonly Dictionary<string, object> extras = new Dictionary<string, object>();

		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";
		public const string ExtraStream = "android.intent.extra.STREAM";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		public Intent() { }

		public Intent(string action) { Action = action; }

		public Intent(Context packageContext, Type type) { ComponentType = type; }

		/// <summary>The Activity (or other component) class this intent starts; null for an action intent.</summary>
		public Type ComponentType { get; set; }

		public string Action { get; set; }

		public IDictionary<string, object> Extras => extras;

		public ActivityFlags Flags { get; set; }

		public string Type { get; private set; }

		public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

		public Intent SetType(string type) { Type = type; return this; }

		/// <summary>The system's "share with" picker for the target intent.</summary>
		public static Intent CreateChooser(Intent target, string title) =>
			new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);

		public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
		public Intent PutExtra(string name, bool value) { extras[name] = value; return this; }
		public Intent PutExtra(string name, int value) { extras[name] = value; return this; }
		public Intent PutExtra(string name, long value) { extras[name] = value; return this; }
		public Intent PutExtra(string name, Java.Lang.Object value) { extras[name] = value; return this; }

		/// <summary>
		/// An extra of any type comes back as text here, whereas Android gives null for an extra
		/// that is not a string.
		/// </summary>
		public string GetStringExtra(string name) => extras.TryGetValue(name, out var v) ? v?.ToString() : null;
		public int GetIntExtra(string name, int defaultValue) => extras.TryGetValue(name, out var v) && v is int i ? i : defaultValue;
		public bool GetBooleanExtra(string name, bool defaultValue) => extras.TryGetValue(name, out var v) && v is bool b ? b : defaultValue;
		public bool HasExtra(string name) => extras.ContainsKey(name);

		public override string ToString() => "Intent(" + (Action ?? ComponentType?.Name) + ")";
	}

	[Flags]
	public enum ActivityFlags
	{
		GrantReadUriPermission = 1
	}

	public interface ISharedPreferences : Java.Lang.IJavaObject
	{
		ISharedPreferencesEditor Edit();
		string GetString(string key, string defValue);
		bool GetBoolean(string key, bool defValue);
		int GetInt(string key, int defValue);
		long GetLong(string key, long defValue);
		bool Contains(string key);
	}

	public interface ISharedPreferencesEditor : Java.Lang.IJavaObject
	{
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor PutInt(string key, int value);
		ISharedPreferencesEditor PutLong(string key, long value);
		ISharedPreferencesEditor Remove(string key);
		ISharedPreferencesEditor Clear();
		bool Commit();
		void Apply();
	}

	/// <summary>The process's shared preferences, kept in memory by name (cleared by <see cref="Host.Reset"/>).</summary>
	class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		static readonly Dictionary<string, SharedPreferences> all = new Dictionary<string, SharedPreferences>();
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static SharedPreferences()
		{
			Host.ResetRequested += () => { lock (all) all.Clear(); };
		}

		public static SharedPreferences Named(string name)
		{
			lock (all)
			{
				if (!all.TryGetValue(name ?? "", out var prefs))
					all[name ?? ""] = prefs = new SharedPreferences();
				return prefs;
			}
		}

		T Get<T>(string key, T defValue)
		{
			// A value stored with another type gives defValue here, whereas Android throws
			// ClassCastException.
			lock (values) return values.TryGetValue(key, out var v) && v is T t ? t : defValue;
		}

		public string GetString(string key, string defValue) => Get(key, defValue);
		public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
		public int GetInt(string key, int defValue) => Get(key, defValue);
		public long GetLong(string key, long defValue) => Get(key, defValue);
		public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
		public ISharedPreferencesEditor Edit() => new Editor(this);

		class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			readonly SharedPreferences prefs;
			readonly List<Action<Dictionary<string, object>>> changes = new List<Action<Dictionary<string, object>>>();

			public Editor(SharedPreferences prefs) { this.prefs = prefs; }

			ISharedPreferencesEditor Put(string key, object value) { changes.Add(v => v[key] = value); return this; }
			public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
			public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
			public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
			public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
			public ISharedPreferencesEditor Remove(string key) { changes.Add(v => v.Remove(key)); return this; }
			public ISharedPreferencesEditor Clear() { changes.Add(v => v.Clear()); return this; }

			public bool Commit()
			{
				// Changes run in the order they were made, so Put followed by Clear loses the put
				// value; Android always runs Clear first, before any Put or Remove.
				lock (prefs.values)
					foreach (var change in changes)
						change(prefs.values);
				changes.Clear();
				return true;
			}

			public void Apply() { Commit(); }
		}
	}
}
