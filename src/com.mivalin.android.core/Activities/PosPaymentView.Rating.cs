using Android.Views;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core
{
    public partial class PosPaymentView
    {
        // The shopping-experience rating, asked once per order: stars (rateBtn is enabled by ratingBarChanged) and a
        // comment go to the server; "not now" closes it.
        void ShowRatingPopUp()
        {
            // The flag is set before the dialog is built, so handleShowRatingPopup will not
            // schedule it again, even if the user never rates.
            AppManager.instance.AddObjectToAdditionalAttributes(AppManager.DidShowRatingScreenKey, true);

            var dialog = VersionCheck.CreateDialog(this);
            View rateView = LayoutInflater.Inflate(Resource.Layout.rate_view, null);
            RatingBar ratingBar = rateView.FindViewById<RatingBar>(Resource.Id.rating);
            ratingBar.RatingBarChange += ratingBarChanged;

            rateView.FindViewById<Button>(Resource.Id.rateBtn).SetOnClickListener(new ButtonOnClickListener(() =>
            {
                ViewModel.AddRatingXp(ratingBar.Rating, rateView.FindViewById<EditText>(Resource.Id.editText1).Text);
                dialog.Dismiss();
            }));
            rateView.FindViewById<TextView>(Resource.Id.notNowTv).SetOnClickListener(new ButtonOnClickListener(() => dialog.Dismiss()));

            dialog.SetView(rateView);
            // Only rateBtn or "not now" closes the dialog.
            dialog.SetCanceledOnTouchOutside(false);
            dialog.Show();
        }
    }
}
