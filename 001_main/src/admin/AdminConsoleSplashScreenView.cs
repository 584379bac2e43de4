using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Shared;

namespace com.mivalin.android.core.admin
{
    // the admin console's launcher. Staff sign in with a PIN sent with this device's id, so the splash keeps the
    // device's id as the app user and moves on to the PIN pad.
    [Activity(Label = "MivaLin Admin", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdminConsoleSplashScreenView : BaseView<AdminConsoleSplashScreenViewModel>
    {
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.SplashScreen);

            var prefs = GetSharedPreferences("Mivalin", FileCreationMode.Private);
            var uuid = prefs.GetString("uuid", null);
            if (uuid == null)
            {
                uuid = Guid.NewGuid().ToString();
                prefs.Edit().PutString("uuid", uuid).Commit();
            }
            AppManager.instance.appUser = new AppUser { uuid = uuid };
            ViewModel.MoveForward();
        }
    }
}
