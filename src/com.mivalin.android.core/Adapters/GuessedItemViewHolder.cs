/*
 * Holds the views of one guessed-item row, looked up once at creation so binding does not search
 * the layout again. OnClick passes the clicked view and the holder's current adapter position to
 * the listener, and does nothing when no listener was given.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core
{
	internal class GuessedItemViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
	{
		protected IClickListener clickListener;
		public GuessedItemViewHolder(View itemView, IClickListener listener) :base(itemView)
		{
			ivItemImage2 = itemView.FindViewById<ImageView>(Resource.Id.ivItemImage2);
			tvItemQuantity = itemView.FindViewById<TextView>(Resource.Id.tvItemQuantity);
			ibAddButton = itemView.FindViewById<ImageView>(Resource.Id.ibAddButton);
			tvItemName = itemView.FindViewById<TextView>(Resource.Id.tvItemName);
			clickListener = listener;
		}

		public void OnClick(View v)
		{
			if (clickListener != null)
			{
				clickListener.OnClick(v, AdapterPosition);
			}
		}

        internal ImageView ivItemImage2;
        internal TextView tvItemQuantity;
        internal ImageView ibAddButton;
        internal TextView tvItemName;
    }
}
