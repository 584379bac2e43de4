/*
 * Reports whether the top activity of the top task belongs to a package whose name contains the
 * given text, reaching the system through the current MvvmCross top activity.
 */
using System;
using Shared;
using Android.Graphics.Drawables;
using Android.Content;
using Android.App;
using Cirrious.CrossCore;
using com.mivalin.android.core.Views.Image;
using Cirrious.CrossCore.Droid.Platform;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace com.mivalin.android.core
{
	public class AppForeground : IAppForeground
	{

		public bool IsAppForeground(string package = "mivalin")
		{
			var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity as Cirrious.MvvmCross.Droid.Views.MvxActivity;

			if (activity != null)
			{
				var manager = activity.GetSystemService(Context.ActivityService) as ActivityManager;

				var foregroundActivityComponent = default(ComponentName);

				// On SDKs this check accepts, the first of this app's own tasks gives the top
				// activity; older ones read the running-tasks list, and any failure there counts
				// as foreground.
				if (VersionCheck.IsVersionSdkAbove(BuildVersionCodes.M)) {
					var tasks = manager.AppTasks;
					var info = tasks[0].TaskInfo;
					foregroundActivityComponent = info.TopActivity;
				} else {

					try {
						//noinspection deprecation since it's handled inside
						var tasks = manager.GetRunningTasks(1);
						var info = tasks[0]; 

						foregroundActivityComponent = info.TopActivity;
					} catch (Exception) {

						//on exception - can't find foreground - assume foreground
						return true;
					}
				} 

				if(foregroundActivityComponent != null)
				{
					// A substring test: the default "mivalin" matches any package name that
					// contains it.
					if(foregroundActivityComponent.PackageName.Contains(package))
					{
						return true;
					}
				}
			}
			// Also reached when there is no current MvxActivity or no top component.
			return false;
		}
	}
}
