using Android.App;
using Android.Content.PM;
using Shared;

namespace com.mivalin.android.core
{
	// The sampling kiosk's launcher: the device (its uuid names the sampler's device), then the sampler sign-in.
	[Activity(Label = "MivaLin Sampling", ScreenOrientation = ScreenOrientation.Portrait)]
	public class GarnonoSplashScreenView : BaseView<GarnonoSplashScreenViewModel>
	{
		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();
			SetContentView(Resource.Layout.SplashScreen);

			// Replaces any earlier app user with one that holds only the device uuid, before
			// sign-in starts.
			AppManager.instance.appUser = new AppUser { uuid = SplashScreenView.DeviceUuid(this) };
			ViewModel.GoSignIn();
		}
	}
}
