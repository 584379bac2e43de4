/*
 * Activity that lists payment options and, on Back, returns to the checkout screen through
 * MvvmCross navigation instead of the default back stack.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Cirrious.MvvmCross.Views;
using Shared;

namespace com.mivalin.android.core
{
    [Activity(Label = "PaymentOptionsView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PaymentOptionsView : MenuableActivity<PaymentOptionsViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.payment_options_root_layout);

            setNavBar();
            overrideFonts(false, null);

            HandleMenu(ViewModel.checkoutComponnets);
        }

        /// <summary>
        /// Resolves the MvvmCross view dispatcher and requests GoToCheckoutViewModel with default
        /// parameters. It then finishes this activity so it leaves the stack.
        /// </summary>
        public override void OnBackPressed()
        {
            var dispatcher = Cirrious.CrossCore.Mvx.Resolve<IMvxViewDispatcher>();
            dispatcher.ShowViewModel(Cirrious.MvvmCross.ViewModels.MvxViewModelRequest<GoToCheckoutViewModel>.GetDefaultRequest());

            Finish();
        }
    }
}
