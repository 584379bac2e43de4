/*
 * Shows item errors in a list, choosing a row layout per entry: entries without a description are
 * offline errors showing barcode and a localized error text, the others are basket calculation
 * errors showing an image and the description. When the first entry given to the constructor has
 * no description, a header row with localized column titles is inserted at position 0 of that same
 * list, so the caller's list grows too. The header has no description, so it is drawn through the
 * offline path, and position 0 gets title styling. AddItems appends entries not already present
 * and refreshes the list once.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using com.mivalin.android.core;
using Com.Bumptech.Glide;
using Shared;

//This is the Android specific code for database items "Basket Calculation Errors" that is used in various places in the app.

namespace com.mivalin.android.core
{
    public class ItemErrorListAdapter : BaseAdapter
    {
        readonly Android.Content.Context mContext;
        LayoutInflater mInflater;
        List<ItemErrorDto> mDataSource;

        public ItemErrorListAdapter(Context context, List<ItemErrorDto> itemErrors) : base()
        {
            this.mContext = context;
            this.mDataSource = itemErrors;
            mInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // The header row is only inserted when the list is non-empty and its first entry is an
            // offline error.
            ItemErrorDto firstRow = new ItemErrorDto();
            if (itemErrors.Count > 0)
            {
                ItemErrorDto originalFirstRow = itemErrors[0];
                if (string.IsNullOrEmpty(originalFirstRow.description))
                { //in case of an offline only items - add the columns for the first row
                    firstRow.barcode = LanguageUtils.LocalizedString("errorOfflineListBarcodeText");
                    firstRow.error = LanguageUtils.LocalizedString("Title_92001");
                    // Offline rows display the string found under "Title_" plus errorCode, so this
                    // code decides the header's error column text.
                    firstRow.errorCode = SmartException.ItemErrorDtoErrorTitleExceptionCode;
                    mDataSource.Insert(0, firstRow);
                }
            }
        }

        /// <summary>
        /// Contains uses ItemErrorDto's equality, so entries it reports as present are skipped;
        /// NotifyDataSetChanged runs once after the loop.
        /// </summary>
        public void AddItems(List<ItemErrorDto> items)
        {
            foreach (var item in items)
            {
                if (mDataSource.Contains(item))
                {
                    continue;
                }
                mDataSource.Add(item);
            }

            NotifyDataSetChanged();
        }

        #region implemented abstract members of BaseAdapter
        /// <summary>
        /// An empty or null description selects the offline layout, which also covers the inserted
        /// header row.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ItemErrorDto item = mDataSource[position];
            if (string.IsNullOrEmpty(item.description))
            {
                return handleOfflineRowView(position, convertView, parent);
            }
            else
            {
                return handleBasketCalculationErrorRowView(position, convertView, parent);
            }

        }

        private View handleOfflineRowView(int position, View convertView, ViewGroup parent)
        {
            View rowView = mInflater.Inflate(Resource.Layout.offline_list_error_row, parent, false);
            TextView barcodeTextView = rowView.FindViewById<TextView>(Resource.Id.barcodeTextView);
            TextView errorTextView = rowView.FindViewById<TextView>(Resource.Id.errorTextView);
            // Hebrew text is right-aligned, any other language left-aligned.
            bool IsHebrew = LanguageUtils.GetLanguage().Equals("he");
            if (IsHebrew)
            {
                barcodeTextView.Gravity = GravityFlags.Right;
                errorTextView.Gravity = GravityFlags.Right;
            }
            else
            {
                barcodeTextView.Gravity = GravityFlags.Left;
                errorTextView.Gravity = GravityFlags.Left;
            }
            ItemErrorDto itemError = mDataSource[position];
            barcodeTextView.Text = itemError.barcode;
            errorTextView.Text = LanguageUtils.LocalizedString("Title_" + itemError.errorCode);
            // Row 0 of the offline layout gets the header look: 17dip text in the subtitle color.
            if (position == 0)
            {
                setTitles(barcodeTextView);
                setTitles(errorTextView);
            }
            return rowView;
        }

        private View handleBasketCalculationErrorRowView(int position, View convertView, ViewGroup parent)
        {
            View rowView = mInflater.Inflate(Resource.Layout.basketCalculationErrorRow, parent, false);
            ImageView errorItemDtoImage = rowView.FindViewById<ImageView>(Resource.Id.errorItemDtoImage);
            TextView errorItemDtoDescription = rowView.FindViewById<TextView>(Resource.Id.errorItemDtoDescription);
            ItemErrorDto errorItem = mDataSource[position];
            errorItemDtoDescription.Text = errorItem.description;
            int imagesErrorResource = Resource.Drawable.image_missing2;
            Glide.With(mContext).Load(errorItem.imageUrl).Placeholder(imagesErrorResource).Error(imagesErrorResource).Into(errorItemDtoImage);

            return rowView;
        }

        private void setTitles(TextView title)
        {
            title.SetTextSize(Android.Util.ComplexUnitType.Dip, 17);
            title.SetTextColor(mContext.Resources.GetColor(Resource.Color.errorSubtitlesColor));
        }

        /// <summary>
        /// Returns the entry's barcode string, converted to a Java object for the adapter API.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return mDataSource[position].barcode;
        }

        /// <summary>
        /// The position doubles as the row id.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return mDataSource.Count; }
        }
        #endregion
    }
}
