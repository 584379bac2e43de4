/*
 * Holds the title and image views of one payment option row. Taps on the row's main layout go to
 * the shared click listener.
 */
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace com.mivalin.android.core
{
    class PaymentOptionsViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        protected IClickListener clickListener;
        internal TextView paymentOptionTitle;
        internal ImageView paymentImageView;

        public PaymentOptionsViewHolder(View itemView, IClickListener listener) : base(itemView)
        {
            clickListener = listener;
            this.paymentOptionTitle = itemView.FindViewById<TextView>(Resource.Id.paymentOptionTitle);
            this.paymentImageView = itemView.FindViewById<ImageView>(Resource.Id.paymentImageView);

            RelativeLayout mainPaymentOptionRelativeLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.mainPaymentOptionRelativeLayout);
            mainPaymentOptionRelativeLayout.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            // A null listener makes the tap do nothing. AdapterPosition is read at click time, so
            // it reflects any moves since the row was bound.
            if (clickListener != null)
                clickListener.OnClick(v, AdapterPosition);
        }
    }
}
