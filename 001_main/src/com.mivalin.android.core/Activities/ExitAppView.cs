using System;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core
{
    // The screen the Exit commands lead to: the app's name and the way to the settings; back twice closes the app.
    [Activity(Label = "ExitAppView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ExitAppView : BaseView<ExitAppViewModel>
    {
        DateTime lastPressTime;
        const long doublePressInterval_ms = 1500;

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.exit_app_view);
        }

        public override void OnBackPressed()
        {
            var currentTime = DateTime.Now;
            if ((currentTime - lastPressTime).TotalMilliseconds <= doublePressInterval_ms)
            {
                FinishAffinity();
            }
            Toast.MakeText(this, Resources.GetString(Resource.String.pressAgain), ToastLength.Short).Show();
            lastPressTime = currentTime;
        }
    }
}
