using Android.Content;
using Android.Views;
using Android.Widget;

namespace com.mivalin.android.core
{
    public abstract partial class MenuableActivity<TViewModel>
    {
        protected override void setNavBar()
        {
            base.setNavBar();
            // Runs after base.setNavBar, so any menu screen with no appUser still builds and then
            // asks for the splash screen.
            showSplashIfNecessary();

            // tapping the version line in the drawer quickly over and over turns on the device's admin mode
            var version = FindViewById<TextView>(Resource.Id.versionTextView);
            // Layouts without the version line get no admin gesture.
            if (version != null)
            {
                version.SetOnClickListener(new ButtonOnClickListener(becomeAdminTap));
            }
        }

        // The drawer's admin sign-in button shows on devices in admin mode (Admin/isAdmin, set by becomeAdminTap).
        protected virtual void CheckAdmin()
        {
            bool isAdmin = GetSharedPreferences("Admin", FileCreationMode.Private).GetBoolean("isAdmin", false);
            Button adminLoginButton = FindViewById<Button>(Resource.Id.adminLoginButton);
            // Throws if the layout has no adminLoginButton.
            adminLoginButton.Visibility = isAdmin ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
