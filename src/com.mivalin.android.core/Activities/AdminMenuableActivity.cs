/*
 * Extends the menu activity for admin screens. It hides the admin login button and routes taps on
 * admin menu rows to the matching navigation method of the view model. Every other row is passed
 * to the base menu handling.
 */
namespace com.mivalin.android.core
{
    using Android.Widget;

    using Shared;

    [Android.App.Activity(Label = "AdminMenuableActivity")]
    public abstract class AdminMenuableActivity<TViewModel> : MenuableActivity<TViewModel>
        where TViewModel : AdminMenuViewModel
    {
        /// <summary>
        /// Setting the button to Gone also removes its space from the layout. The layout must
        /// contain adminLoginButton, or FindViewById returns null.
        /// </summary>
        protected override void CheckAdmin()
        {
            Button adminLoginButton = this.FindViewById<Button>(Resource.Id.adminLoginButton);
            adminLoginButton.Visibility = Android.Views.ViewStates.Gone;
        }

        protected override void RowClicked(object sender, MenuComponent component)
        {
            switch (component)
            {
                case MenuComponent.AdminOrders:
                    ViewModel.GoOrders();
                    break;
                case MenuComponent.AdminInterventions:
                    ViewModel.GoInterventions();
                    break;
                case MenuComponent.AdminWaves:
                    ViewModel.GoWaves();
                    break;
                case MenuComponent.AdminTasks:
                    ViewModel.GoTasks();
                    break;
                case MenuComponent.Sampling:
                    ViewModel.GoSampling();
                    break;
                case MenuComponent.AdminStoreSelection:
                    ViewModel.GoStoreSelection();
                    break;
                case MenuComponent.ChangeServer:
                    ViewModel.GoChangeServer();
                    break;
                default:
                    base.RowClicked(sender, component);
                    break;
            }
        }
    }
}
