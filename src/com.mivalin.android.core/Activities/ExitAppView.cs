using Android.App;
using Android.Content.PM;
using Shared;

namespace com.mivalin.android.core
{
    // The screen the Exit commands lead to: the app's name and the way to the settings.
    [Activity(Label = "ExitAppView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ExitAppView : BaseView<ExitAppViewModel>
    {
        /// <summary>
        /// Only the layout is set; there is no nav bar, font override or drawer, unlike the
        /// menuable screens.
        /// </summary>
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.exit_app_view);
        }
    }
}
