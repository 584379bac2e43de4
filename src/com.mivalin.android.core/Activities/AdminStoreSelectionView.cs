/*
 * Admin store picker screen. Once the view model is set, it builds the layout, nav bar and menu,
 * wires pull-to-refresh to ViewModel.Refresh, and forwards the search box text to
 * ViewModel.SearchString. The text and editor handlers are attached in OnResume and removed in
 * OnPause, so only the visible screen reacts to them. Back signs the admin out and closes the
 * screen.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V4.Widget;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core
{
    [Activity(Label = "AdminStoreSelectionView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdminStoreSelectionView : AdminMenuableActivity<AdminStoreSelectionViewModel>
    {
        private EditText searchView;

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.admin_store_selection_root);
            setNavBar();

            overrideFonts(false);

            searchView = FindViewById<EditText>(Resource.Id.searchView);

            var pullToRefresh = FindViewById<SwipeRefreshLayout>(Resource.Id.pullToRefresh);
            pullToRefresh.SetOnRefreshListener(new PullToRefreshListener(() =>
            {
                ViewModel.Refresh();
                // The spinner is cleared as soon as Refresh returns, without waiting for any load
                // that Refresh starts.
                pullToRefresh.Refreshing = false;
            }));

            HandleMenu(ViewModel.adminStoreSelectionComponents);
        }

        private void search(object sender, Android.Text.TextChangedEventArgs e)
        {
            ViewModel.SearchString = e.Text.ToString();
        }

        protected override void OnPause()
        {
            base.OnPause();
            searchView.TextChanged -= search;
            searchView.EditorAction -= CloseKeyboardOnDonePressed;
        }

        protected override void OnResume()
        {
            base.OnResume();
            searchView.TextChanged += search;
            searchView.EditorAction += CloseKeyboardOnDonePressed;
        }

        public override void OnBackPressed()
        {
            // Back does not return to an earlier screen: SignOut runs first, then Finish closes
            // this one.
            AdminCycleManager.SignOut();
            Finish();
        }
    }
}
