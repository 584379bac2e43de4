using Android.App;
using Android.Content.PM;
using Shared;

namespace com.mivalin.android.core.admin
{
    // The admin console's PIN pad (its keys, PIN digits and settings button are bound in the layout).
    [Activity(Label = "AdminConsoleSignInView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdminConsoleSignInView : BaseView<AdminConsoleSignInViewModel>
    {
        /// <summary>
        /// The layout binds to the ViewModel, so it is set after base.OnViewModelSet.
        /// </summary>
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.admin_console_sign_in);
        }
    }
}
