/*
 * This view only sets its layout, so whatever the screen does comes from that layout and
 * AdminConsoleSettingsViewModel.
 */
using Android.App;
using Android.Content.PM;
using Shared;

namespace com.mivalin.android.core.admin
{
    // The admin console's server address.
    [Activity(Label = "AdminConsoleSettingsView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdminConsoleSettingsView : BaseView<AdminConsoleSettingsViewModel>
    {
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.admin_console_settings);
        }
    }
}
