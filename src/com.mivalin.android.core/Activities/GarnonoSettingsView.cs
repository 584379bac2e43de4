/*
 * Only inflates the samplingSettings layout once the view model is set; it adds no bindings or
 * handlers of its own.
 */
using Android.App;
using Android.Content.PM;
using Shared;

namespace com.mivalin.android.core
{
	// The sampling kiosk's server address.
	[Activity(Label = "GarnonoSettingsView", ScreenOrientation = ScreenOrientation.Portrait)]
	public class GarnonoSettingsView : BaseView<GarnonoSettingsViewModel>
	{
		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();
			SetContentView(Resource.Layout.samplingSettings);
		}
	}
}
