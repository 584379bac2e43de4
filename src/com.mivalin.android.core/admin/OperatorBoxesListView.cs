/*
 * Operator screen listing boxes, with the shared admin menu and pull-to-refresh, which reloads the
 * list through the view model. Back either returns to sign-in or signs out, then closes the
 * activity.
 */
using Shared;
using Cirrious.MvvmCross.Binding.BindingContext;
using Android.Views;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using Android.Widget;
using Android.Content;
using Android.App;
using Android.Content.PM;
using Android.Support.V4.App;

namespace com.mivalin.android.core.admin
{
    [Activity(Label = "OperatorBoxesListView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OperatorBoxesListView : AdminMenuableActivity<OperatorBoxListViewModel>
    {
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.operator_boxes_list_root);
            setNavBar();

            overrideFonts(false);

            HandleMenu(ViewModel.adminComponents);

            var pullToRefresh = FindViewById<Android.Support.V4.Widget.SwipeRefreshLayout>(Resource.Id.pullToRefresh);
            pullToRefresh.SetOnRefreshListener(new PullToRefreshListener(() =>
            {
                ViewModel.load();
                // The refresh spinner is cleared as soon as load returns.
                pullToRefresh.Refreshing = false;
            }));
        }

        public override void OnBackPressed()
        {
            // With several stores, back leads to AdminCycleManager.SignIn; with one store it signs
            // out.
            if (AdminCycleManager.HasMultipleStores())
            {
                AdminCycleManager.SignIn();
            }
            else
            {
                AdminCycleManager.SignOut();
            }
            Finish();
        }
    }
}
