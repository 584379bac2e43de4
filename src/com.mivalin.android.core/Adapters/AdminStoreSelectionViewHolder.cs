/*
 * Keeps the two text views of a store row and reports taps anywhere on the row to the adapter's
 * listener with the row's position.
 */
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core
{
    public class AdminStoreSelectionViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        protected IClickListener clickListener;
        public TextView storeNameTextView;
        public TextView activeOrdersTextView;

        public AdminStoreSelectionViewHolder(View itemView,IClickListener listener) : base(itemView)
        {
            clickListener = listener;
            storeNameTextView = itemView.FindViewById<TextView>(Resource.Id.storeNameTextView);
            activeOrdersTextView = itemView.FindViewById<TextView>(Resource.Id.activeOrdersTextView);
            itemView.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            // A null listener makes taps do nothing.
            clickListener?.OnClick(v, this.AdapterPosition);
        }
    }
}
