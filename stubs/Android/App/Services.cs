// A stand-in for the Android host: services, the activity manager (its one task is the host's activity
// stack), scheduled jobs, the manifest's permission names and the system settings (kept in memory).
using System.Collections.Generic;
using Android.Content;
using Android.StandIn;

namespace Android.App
{
	public class Service : ContextWrapper
	{
	}

	public class ActivityManager : Java.Lang.Object
	{
		static ComponentName Top => Host.TopActivity == null ? null
			: new ComponentName(Application.Context.PackageName, Host.TopActivity.GetType().FullName);

		public IList<AppTask> AppTasks => new List<AppTask> { new AppTask() };

		public IList<RunningTaskInfo> GetRunningTasks(int maxNum) => new List<RunningTaskInfo> { new RunningTaskInfo() };

		public class AppTask : Java.Lang.Object
		{
			public RecentTaskInfo TaskInfo => new RecentTaskInfo();
		}

		public class RecentTaskInfo : Java.Lang.Object
		{
			public ComponentName TopActivity { get; } = Top;
		}

		public class RunningTaskInfo : Java.Lang.Object
		{
			public ComponentName TopActivity { get; } = Top;
		}
	}
}

namespace Android.App.Job
{
	public class JobParameters : Java.Lang.Object
	{
	}

	/// <summary>A job the system would run when scheduled; the stand-in schedules nothing.</summary>
	public abstract class JobService : Service
	{
		public abstract bool OnStartJob(JobParameters @params);
		public abstract bool OnStopJob(JobParameters @params);
		public void JobFinished(JobParameters @params, bool wantsReschedule) { }
	}
}

namespace Android
{
	public static class Manifest
	{
		public static class Permission
		{
			public const string Camera = "android.permission.CAMERA";
		}
	}
}

namespace Android.Provider
{
	public enum ScreenBrightness
	{
		ModeManual = 0,
		ModeAutomatic = 1
	}

	public static class Settings
	{
		public static class System
		{
			public const string ScreenBrightnessMode = "screen_brightness_mode";

			static readonly Dictionary<string, int> values = new Dictionary<string, int> { { ScreenBrightnessMode, (int)ScreenBrightness.ModeManual } };

			public static int GetInt(ContentResolver resolver, string name)
			{
				lock (values)
					return values.TryGetValue(name, out var v) ? v : throw new SettingNotFoundException(name);
			}

			public static bool PutInt(ContentResolver resolver, string name, int value)
			{
				lock (values)
					values[name] = value;
				return true;
			}
		}

		public class SettingNotFoundException : Java.Lang.Exception
		{
			public SettingNotFoundException(string name) : base(name) { }
		}
	}
}
