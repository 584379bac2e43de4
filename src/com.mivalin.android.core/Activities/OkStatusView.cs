/*
 * Order-done landing screen with the checkout menu. The back key runs the view model's Exit
 * command instead of closing the activity.
 */
using Android.App;
using Android.Content.PM;
using Shared;

namespace com.mivalin.android.core
{
    [Activity(Label = "OkStatusView", ScreenOrientation = ScreenOrientation.Portrait)]
    class OkStatusView : MenuableActivity<OkStatusViewModel>
    {
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.okStatusLandingView);

            setNavBar();
            overrideFonts(false, null);

            HandleMenu(ViewModel.checkoutComponnets);
        }

        public override void OnBackPressed()
        {
            // base.OnBackPressed is never called, so back does not simply finish this activity.
            ViewModel.Exit.Execute();
        }
    }
}
