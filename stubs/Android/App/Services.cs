// A stand-in for the Android host: services, the activity manager (its one task is the host's activity
// stack), scheduled jobs, the manifest's permission names and the system settings (kept in memory).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.StandIn;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class ServiceAttribute : Attribute
	{
		public string Permission { get; set; }
	}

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
		internal JobParameters(int jobId) { JobId = jobId; }
		public int JobId { get; }
	}

	/// <summary>A job the system runs when its time comes (here when the host says so: <see cref="Host.RunJob"/>).</summary>
	public abstract class JobService : Service
	{
		public abstract bool OnStartJob(JobParameters @params);
		public abstract bool OnStopJob(JobParameters @params);
		public void JobFinished(JobParameters @params, bool wantsReschedule) { }
	}

	public class JobInfo : Java.Lang.Object
	{
		JobInfo() { }

		public int Id { get; private set; }
		internal ComponentName Service { get; private set; }

		public class Builder : Java.Lang.Object
		{
			readonly JobInfo job = new JobInfo();

			public Builder(int jobId, ComponentName jobService) { job.Id = jobId; job.Service = jobService; }

			public Builder SetPeriodic(long intervalMillis) => this;

			public JobInfo Build() => job;
		}
	}

	/// <summary>The system's job scheduler: keeps the app's scheduled jobs (until the host resets) and runs one when asked.</summary>
	public class JobScheduler : Java.Lang.Object
	{
		public const int ResultSuccess = 1;
		internal static readonly JobScheduler Instance = new JobScheduler();
		readonly Dictionary<int, JobInfo> jobs = new Dictionary<int, JobInfo>();

		JobScheduler() { Host.ResetRequested += () => { lock (jobs) jobs.Clear(); }; }

		public int Schedule(JobInfo job)
		{
			lock (jobs)
				jobs[job.Id] = job;
			return ResultSuccess;
		}

		/// <summary>Starts the job's service and its work, on the main thread.</summary>
		internal void Run(int jobId)
		{
			JobInfo job;
			lock (jobs)
				jobs.TryGetValue(jobId, out job);
			if (job == null)
				throw new ArgumentException("no job " + jobId + " is scheduled");
			var service = (JobService)Activator.CreateInstance(job.Service.Class.Type);
			service.OnStartJob(new JobParameters(jobId));
		}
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
