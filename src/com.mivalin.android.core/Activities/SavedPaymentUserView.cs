/*
 * Checkout screen for a user with a saved card. It shows the active order's total and the card's
 * last four digits, and the finish button runs payTransaction.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core
{
    [Activity(Label = "SavedPaymentUserView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SavedPaymentUserView : MenuableActivity<SavedPaymentUserViewModel>
    {
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.saved_user_root_payment);
            setNavBar();
            overrideFonts(false);

            // This needs an active order and a user with paymentData. If either is null, a
            // NullReferenceException is thrown while the view is set up.
            FindViewById<CurrencyTextView>(Resource.Id.amountText).money = AppManager.instance.activeOrder.totalPrice;
            FindViewById<TextView>(Resource.Id.paymentBrandNoTextView).Text = AppManager.instance.appUser.paymentData.card4Digits;
            FindViewById<Button>(Resource.Id.finishBtn).SetOnClickListener(new ButtonOnClickListener(ViewModel.payTransaction));

            HandleMenu(ViewModel.checkoutComponnets);
        }
    }
}
