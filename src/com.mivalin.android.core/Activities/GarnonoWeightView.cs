using Android.App;
using Android.Content.PM;
using Shared;

namespace com.mivalin.android.core
{
	// The weight samples of the scanned item (keypad, typed weight, delete the last one, weigh on the box).
	[Activity(Label = "GarnonoWeightView", ScreenOrientation = ScreenOrientation.Portrait)]
	public class GarnonoWeightView : BaseView<GarnonoWeightViewModel>
	{
		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();
			SetContentView(Resource.Layout.samplingWeight);
		}

		protected override void OnResume()
		{
			base.OnResume();
			// Refreshes the view model's state on every resume, including on return from another
			// screen.
			ViewModel.updateView();
		}
	}
}
