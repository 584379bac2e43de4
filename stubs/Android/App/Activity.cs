// A stand-in for the Android host: activities on the host's one activity stack, the application context.
using System;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Views;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool NoHistory { get; set; }
		public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
		public Android.Content.PM.LaunchMode LaunchMode { get; set; }
		public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
		public Android.Views.SoftInput WindowSoftInputMode { get; set; }
	}

	public class Application : ContextWrapper
	{
		public static Context Context { get; } = new Application();
	}

	public class ContextThemeWrapper : ContextWrapper
	{
		/// <summary>
		/// SetTheme does nothing in this stub, unlike Android, where it sets the activity's base
		/// theme.
		/// </summary>
		public virtual void SetTheme(int resid) { }
	}

	public class Activity : ContextThemeWrapper
	{
		Window window;
		FragmentManager fragments;

		public Activity()
		{
			BaseContext = Application.Context;
		}

		public Intent Intent { get; set; }

		public bool IsFinishing { get; private set; }

		public bool IsDestroyed { get; private set; }

		/// <summary>Where the activity is in its life: Created, Started, Resumed, Paused, Stopped or Destroyed.</summary>
		public string State { get; private set; } = "New";

		public Window Window => window ?? (window = new Window(this));

		public IWindowManager WindowManager => Android.Views.WindowManager.Instance;

		public FragmentManager FragmentManager => fragments ?? (fragments = new FragmentManager(this));

		public LayoutInflater LayoutInflater => LayoutInflater.From(this);

		public View CurrentFocus => Window.CurrentFocus;

		public Context BaseContextOrSelf => this;

		public override Context ApplicationContext => Application.Context;

		public string LocalClassName => GetType().Name;

		/// <summary>
		/// Parent is always null in this stub, as it is in Android for any activity that is not
		/// embedded in another.
		/// </summary>
		public Activity Parent => null;

		public virtual void SetContentView(int layoutResID)
		{
			Window.SetContentView(LayoutInflater.Inflate(layoutResID, null, false));
		}

		public virtual void SetContentView(View view)
		{
			Window.SetContentView(view);
		}

		public View FindViewById(int id) => Window.DecorView.FindViewById(id);

		public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);

		public void RunOnUiThread(Action action)
		{
			if (Host.IsMainThread)
				action();
			else
				Host.Post(action);
		}

		public virtual void Finish()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			Host.FinishActivity(this);
		}

		/// <summary>Finishes this activity and every one below it in the task.</summary>
		public void FinishAffinity()
		{
			foreach (var activity in Host.Activities.ToArray())
				activity.Finish();
		}

		public virtual void OnBackPressed()
		{
			Finish();
		}

		public override void StartActivity(Intent intent)
		{
			base.StartActivity(intent);
		}

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnRestart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }
		public virtual void OnWindowFocusChanged(bool hasFocus) { }
		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }

		/// <summary>
		/// OnCreate always gets a null bundle here, whereas Android passes the saved state when it
		/// recreates an activity.
		/// </summary>
		internal void PerformCreate() { State = "Created"; OnCreate(null); }
		internal void PerformStart() { State = "Started"; OnStart(); }
		internal void PerformRestart() { OnRestart(); }
		internal void PerformResume() { State = "Resumed"; OnResume(); }
		internal void PerformPause() { State = "Paused"; OnPause(); }
		internal void PerformStop() { State = "Stopped"; OnStop(); }
		internal void PerformDestroy() { State = "Destroyed"; IsDestroyed = true; OnDestroy(); }
	}
}
