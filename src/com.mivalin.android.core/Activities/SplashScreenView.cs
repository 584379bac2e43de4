/*
 * The launcher screen. It signs in at once with a user built from this device's stored id.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Shared;

namespace com.mivalin.android.core
{
	[Activity(Label = "MivaLin", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait)]
	public class SplashScreenView : BaseView<SplashScreenViewModel>
	{
		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();
			SetContentView(Resource.Layout.SplashScreen);

			var uuid = DeviceUuid(this);
			ViewModel.signIn(new AppUser
			{
				uuid = uuid,
				profile = new Profile { uuid = uuid, appVersion = LanguageUtils.LocalizedString("mivalin") }
			});
		}

		/// <summary>
		/// On first use a new GUID is created and stored in the Mivalin preferences. Later runs,
		/// and the admin splash, get the same value back until app data is cleared.
		/// </summary>
		public static string DeviceUuid(Context context)
		{
			var prefs = context.GetSharedPreferences("Mivalin", FileCreationMode.Private);
			var uuid = prefs.GetString("uuid", null);
			if (uuid == null)
			{
				uuid = Guid.NewGuid().ToString();
				// Commit writes synchronously, so the id is saved before signIn runs.
				prefs.Edit().PutString("uuid", uuid).Commit();
			}
			return uuid;
		}
	}
}
