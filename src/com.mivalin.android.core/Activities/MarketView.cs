using Android.App;
using Android.Content.PM;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core
{
    // The server refused this app version at sign-in: the user is asked to update it, or leaves.
    [Activity(Label = "MarketView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MarketView : BaseView<MarketViewModel>
    {
        /// <summary>
        /// base.OnViewModelSet runs first so ViewModel is set before GoExit is read for the exit
        /// button.
        /// </summary>
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.market_view);
            FindViewById<Button>(Resource.Id.exitAppBtn).SetOnClickListener(new ButtonOnClickListener(ViewModel.GoExit));
        }
    }
}
