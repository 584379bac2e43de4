/*
 * Keeps references to the child views of one adminOrderDetailsRow. A recycled row can then be
 * refilled without searching its view tree on every bind.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;

namespace com.mivalin.android.core
{
    class AdminOrderDetailsViewHolder : 
        RecyclerView.ViewHolder
    {
        public ImageView itemImageView;
        public TextView itemNameTextView;
        public TextView itemCountTextView;
        public TextView unitTextView;
        public CurrencyTextView unitPriceTextView;
        public TextView closerTextView;
        public CurrencyTextView itemPriceTextView;
        public TextView itemReliabilityTextView;
        public TextView infoTextView;

        /// <summary>
        /// Each lookup runs once per inflated row. A view whose id is absent from the layout comes
        /// back null. The adapter writes to the image, name, count, unit and both price views, so
        /// those ids must exist in the row layout.
        /// </summary>
        public AdminOrderDetailsViewHolder(View itemView) : base(itemView)
        {
            itemImageView = itemView.FindViewById<ImageView>(Resource.Id.itemImageView);
            itemNameTextView = itemView.FindViewById<TextView>(Resource.Id.itemNameTextView);
            itemCountTextView = itemView.FindViewById<TextView>(Resource.Id.itemCountTextView);
            unitTextView = itemView.FindViewById<TextView>(Resource.Id.unitTextView);
            unitPriceTextView = itemView.FindViewById<CurrencyTextView>(Resource.Id.unitPriceTextView);
            closerTextView = itemView.FindViewById<TextView>(Resource.Id.closerTextView);
            itemPriceTextView = itemView.FindViewById<CurrencyTextView>(Resource.Id.itemPriceTextView);
            itemReliabilityTextView = itemView.FindViewById<TextView>(Resource.Id.itemReliabilityTextView);
            infoTextView = itemView.FindViewById<TextView>(Resource.Id.infoTextView);
        }
    }
}
