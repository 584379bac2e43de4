/*
 * Operator home menu with the shared admin menu and three buttons that navigate, through
 * view-model actions, to the orders dashboard, box status and interventions. Back goes to sign-in
 * when AdminCycleManager reports several stores and signs out otherwise; either way this activity
 * finishes.
 */
using Shared;
using Cirrious.MvvmCross.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Android.Content.PM;
using Android.App;
using Android.Support.V4.App;

namespace com.mivalin.android.core.admin
{
    [Activity(Label = "OperatorMenuView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class OperatorMenuView : AdminMenuableActivity<OperatorMenuViewModel>
    {
        Button ordersListNavBtn, boxesNavBtn, interventionsNavBtn;
        
        protected override void OnViewModelSet()
        {
            

            base.OnViewModelSet();
            SetContentView(Resource.Layout.operator_menu_root);
            setNavBar();

            overrideFonts(false);

            ordersListNavBtn = FindViewById<Button>(Resource.Id.ordersListNavBtn);
            // Each button calls its view-model navigation method directly.
            ordersListNavBtn.SetOnClickListener(new ButtonOnClickListener(ViewModel.navToAdminDashboard));
            boxesNavBtn = FindViewById<Button>(Resource.Id.checkoutStationsNavBtn);
            boxesNavBtn.SetOnClickListener(new ButtonOnClickListener(ViewModel.navToBoxStatus));
            interventionsNavBtn = FindViewById<Button>(Resource.Id.interventionsNavBtn);
            interventionsNavBtn.SetOnClickListener(new ButtonOnClickListener(ViewModel.navToInterventions));

            HandleMenu(ViewModel.adminComponents);
        }

        public override void OnBackPressed()
        {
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
