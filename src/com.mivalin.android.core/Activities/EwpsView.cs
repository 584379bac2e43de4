/*
 * Once the view model is set, it inflates the layout, sets up the nav bar and fonts, binds the
 * total text view to the view model's Price, and adds the drawer entries. Back does not pop the
 * stack; it dispatches a request for GoToCheckoutViewModel and finishes this activity.
 */
using Android.App;
using Android.Content.PM;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Shared;
namespace com.mivalin.android.core
{
    // The failed-validation screen without suggested items ("red wave"): the order, its count and totals, and the drawer.
    [Activity(Label = "EwpsView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EwpsView : MenuableActivity<EwpsViewModel>
    {
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.ewps_root_view);
            setNavBar();
            overrideFonts(false);
            CurrencyTextView totalVatIncludedTv = FindViewById<CurrencyTextView>(Resource.Id.totalVatIncludedTextView);
            // One-way binding set up in code; it takes effect only when Apply is called.
            this.CreateBindingSet<EwpsView, EwpsViewModel>().Bind(totalVatIncludedTv).For(rc => rc.Text).To(vm => vm.Price).Apply();
            HandleMenu(ViewModel.checkoutFailedComponnets);
        }

        public override void OnBackPressed()
        {
            var dispatcher = Mvx.Resolve<Cirrious.MvvmCross.Views.IMvxViewDispatcher>();
            dispatcher.ShowViewModel(MvxViewModelRequest<GoToCheckoutViewModel>.GetDefaultRequest());
            Finish();
        }
    }
}
