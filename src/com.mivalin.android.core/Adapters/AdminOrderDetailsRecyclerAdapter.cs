/*
 * Shows the items of the app-wide active order as rows in a vertical list. The constructor takes
 * the active order's item list. OnCreateViewHolder inflates a row and wraps it in
 * AdminOrderDetailsViewHolder, and OnBindViewHolder fills that holder from the item at the given
 * position. The quantity label is built as HTML so the number can be bold, and Glide loads item
 * images asynchronously.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared;
using Java.Lang;
using Java.Interop;
using Android.Text;
using Com.Bumptech.Glide;

namespace com.mivalin.android.core
{
    public class AdminOrderDetailsRecyclerAdapter : 
        RecyclerView.Adapter
    {
        /// <summary>
        /// This is the active order's own list object, not a copy, so ItemCount follows changes to
        /// that list. If activeOrder is later replaced, the adapter still points at the old list.
        /// </summary>
        private List<ScannedItem> scannedItems;

        public AdminOrderDetailsRecyclerAdapter()
        {
            scannedItems = AppManager.instance.activeOrder.items;
        }

        public override int ItemCount 
        {
            get
            {
                return scannedItems.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The cast assumes the holder came from OnCreateViewHolder below.
            var myHolder = holder as AdminOrderDetailsViewHolder;

            var scannedItem = scannedItems[position];

            myHolder.itemNameTextView.Text = scannedItem.item.name;

            var countString = GenerateAttributedCountText(scannedItem);

            myHolder.itemCountTextView.TextFormatted = Html.FromHtml(countString);

			myHolder.unitTextView.Text = LanguageUtils.LocalizedString("adminOrderUnit");

            myHolder.unitPriceTextView.money = scannedItem.unitPrice;
            myHolder.itemPriceTextView.money = scannedItem.price;

            var imageMissing = Resource.Drawable.image_missing2;

            // The same drawable is shown while the image loads and when the URL fails.
            Glide
                .With(Android.App.Application.Context)
                .Load(scannedItem.item.imageUrl)
                .Placeholder(imageMissing)
                .Error(imageMissing)
                .Into(myHolder.itemImageView);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflating with attachToRoot false leaves attaching the row to the RecyclerView.
            var itemView = LayoutInflater
                .From(parent.Context)
                .Inflate(Resource.Layout.adminOrderDetailsRow, parent, false);

			return new AdminOrderDetailsViewHolder(itemView);
        }

        /// <summary>
        /// For example, quantity 3 gives "&lt;b&gt;3&lt;/b&gt;  " followed by the multi-item text.
        /// For quantity 1, Hebrew puts the number first and other languages put it after the
        /// single-item text.
        /// </summary>
        private string GenerateAttributedCountText(ScannedItem scannedItem)
        {
            var quantity = scannedItem.quantity;
            string countString;
            if (quantity > 1)
            {
                countString = "<b>"+ quantity + "</b>  " +LanguageUtils.LocalizedString("multiItems");
            }
            else if (LanguageUtils.GetLanguage().Equals("he"))
            {
                countString = "<b>"+ quantity+ "</b>  "+LanguageUtils.LocalizedString("singleItem");
            }
            else
            {
                countString = LanguageUtils.LocalizedString("singleItem") + " <b>" + quantity + "</b> ";
            }
            return countString;
        }
    }
}
