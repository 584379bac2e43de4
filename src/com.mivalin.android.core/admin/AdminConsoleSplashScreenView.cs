using Android.App;
using Android.Content.PM;
using Shared;

namespace com.mivalin.android.core.admin
{
    // The admin console's launcher. Staff sign in with a PIN sent with this device's id, so the splash keeps the
    // device's id as the app user and moves on to the PIN pad.
    [Activity(Label = "MivaLin Admin", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdminConsoleSplashScreenView : BaseView<AdminConsoleSplashScreenViewModel>
    {
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.SplashScreen);

            // Must come before MoveForward, which leaves this screen. NoHistory keeps the splash
            // off the back stack.
            AppManager.instance.appUser = new AppUser { uuid = SplashScreenView.DeviceUuid(this) };
            ViewModel.MoveForward();
        }
    }
}
