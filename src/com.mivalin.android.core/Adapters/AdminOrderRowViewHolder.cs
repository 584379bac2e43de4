/*
 * Holds the views of one order row so the orders adapter can fill them without repeated lookups.
 * Taps on the row's main view are forwarded to the adapter's click listener with the row's
 * position.
 */
using Android.Runtime;
using Android.Support.Constraints;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace com.mivalin.android.core
{
    class AdminOrderRowViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        protected IClickListener clickListener;
        private ConstraintLayout mainView;
        public View statusView;
        public TextView failedValidationTextView;
        public ImageView validatedImageView;
        public TextView orderIdTextView;
        public ImageView shoppingCartImageView;
        public TextView itemsTextView;
        public ImageView walletImageView;
        public CurrencyTextView totalPriceTextView;

        public AdminOrderRowViewHolder(View itemView, IClickListener listener) : base(itemView)
        {
            clickListener = listener;
            mainView = itemView.FindViewById<ConstraintLayout>(Resource.Id.mainView);
            statusView = itemView.FindViewById<View>(Resource.Id.statusView);
            failedValidationTextView = itemView.FindViewById<TextView>(Resource.Id.failedValidationTextView);
            validatedImageView = itemView.FindViewById<ImageView>(Resource.Id.validatedImageView);
            orderIdTextView = itemView.FindViewById<TextView>(Resource.Id.orderIdTextView);
            shoppingCartImageView = itemView.FindViewById<ImageView>(Resource.Id.shoppingCartImageView);
            itemsTextView = itemView.FindViewById<TextView>(Resource.Id.itemsTextView);
            walletImageView = itemView.FindViewById<ImageView>(Resource.Id.walletImageView);
            totalPriceTextView = itemView.FindViewById<CurrencyTextView>(Resource.Id.totalPriceTextView);
            // Only the mainView container listens for taps, so areas of the row outside it do not
            // trigger the listener.
            mainView.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {

            // AdapterPosition is -1 while the holder is not bound to an item, for example during
            // removal. Such taps are dropped instead of indexing the list with -1.
            if (clickListener != null && this.AdapterPosition != -1)
            {
                clickListener.OnClick(v, this.AdapterPosition);
            }
        }
    }
}
