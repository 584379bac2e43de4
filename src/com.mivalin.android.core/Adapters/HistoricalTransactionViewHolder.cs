/*
 * Holds the views of one past-transaction row (date, id, amount and a view button), found once
 * when the holder is created. The amount field is a CurrencyTextView, which the adapter fills
 * through its money property. OnClick forwards the clicked view and the current adapter position
 * to clickListener when one is set.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core
{
	internal class HistoricalTransactionViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
	{
		protected IClickListener clickListener;
		public HistoricalTransactionViewHolder(View itemView, IClickListener listener) :base(itemView)
		{
			historicalTransactionDate = itemView.FindViewById<TextView>(Resource.Id.historicalTransactionDate);
			historicalTransactionAmount = itemView.FindViewById<CurrencyTextView>(Resource.Id.historicalTransactionAmount);
			viewHistoricalTransactionBtn = itemView.FindViewById<Button>(Resource.Id.viewHistoricalTransactionBtn);
			historicalTransactionId = itemView.FindViewById<TextView>(Resource.Id.historicalTransactionId);
		}

		public void OnClick(View v)
		{
			if (clickListener != null)
			{
                clickListener.OnClick(v, AdapterPosition);
			}
		}

        internal TextView historicalTransactionDate;
        internal CurrencyTextView historicalTransactionAmount;
        internal Button viewHistoricalTransactionBtn;
        internal TextView historicalTransactionId;
    }
}
