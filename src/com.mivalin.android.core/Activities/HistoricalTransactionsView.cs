/*
 * The past-transactions screen with its side menu. Which menu entries it gets depends on whether
 * an order is active.
 */
using Android.App;
using Android.Content.PM;
using Shared;

namespace com.mivalin.android.core
{
    [Activity(Label = "HistoricalTransactionsView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class HistoricalTransactionsView : MenuableActivity<HistoricalTransactionsViewModel>
    {
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.historical_transactions_root);
            setNavBar();

            overrideFonts(false);

            // activeOrder is read only here, when the view model is set, so the menu stays as it
            // was if an order starts or ends while this screen is open.
            HandleMenu(AppManager.instance.activeOrder == null ? ViewModel.noOrderComponnets : ViewModel.orderExistsComponnets);
        }
    }
}
