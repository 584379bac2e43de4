using Cirrious.CrossCore;

namespace Shared
{
    // Shown when the device is docked on its charger (BaseViewModel.ReturnToSplash): releases the user's order, as the
    // menu's Reset does, and returns to the splash screen.
    public class ReleaseOrderViewModel : BaseViewModel
    {
        public override async void Start()
        {
            base.Start();
            // Without a signed-in user there is no order to release, but local state is still
            // cleared and the splash shown either way.
            if (AppManager.instance.appUser != null)
            {
                await GeneralAsyncLoad(Configuration.getReleaseOrderFullURL(), AppManager.instance.appUser.id, null, true);
            }
            AppManager.instance.CleanAdditionalAttributes();
            AppConfiguration.Instance.CleanConfigurations();
            Mvx.Resolve<IReleaseOrder>().ShowSplashScreen();
        }
    }
}
