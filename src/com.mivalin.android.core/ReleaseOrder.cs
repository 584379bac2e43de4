/*
 * Opens the splash screen on top of the current MvvmCross activity. The sampling IP change hook
 * does nothing.
 */
using Android.App;
using Android.Content;
using Shared;

namespace com.mivalin.android.core
{
    public class ReleaseOrder : IReleaseOrder
    {    
		public void ShowSplashScreen()
		{
			// The cast requires the current top activity to be an MvxActivity.
			var activity = (Cirrious.MvvmCross.Droid.Views.MvxActivity)Cirrious.CrossCore.Mvx.Resolve<Cirrious.CrossCore.Droid.Platform.IMvxAndroidCurrentTopActivity>().Activity;
			var dialogIntent = new Intent(activity, typeof(SplashScreenView));
			activity.StartActivity(dialogIntent);
		}

		public void SamplingIpChanged()
		{
			
		}
    }
}
