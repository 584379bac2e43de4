using System;
using Android.App;
using Android.Content;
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

			var prefs = GetSharedPreferences("Mivalin", FileCreationMode.Private);
			var uuid = prefs.GetString("uuid", null);
			if (uuid == null)
			{
				uuid = Guid.NewGuid().ToString();
				prefs.Edit().PutString("uuid", uuid).Commit();
			}
			AppManager.instance.appUser = new AppUser { uuid = uuid };
			ViewModel.GoSignIn();
		}
	}
}
