/*
 * Shows scanned items in the payment screen's list, with quantity, add and delete controls on each
 * row. GetItemViewType picks a plain row or a row with tags, OnCreateViewHolder inflates the
 * matching layout, and OnBindViewHolder fills it and wires buttons that call back into the hosting
 * PosPaymentView through a weakly held context. The adapter reads the collection it was given
 * rather than a copy. The quantity picker shows spinnerList, which stays empty until
 * LimitSpinnerQuantity is called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Splat;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.BindingContext;
using Cirrious.MvvmCross.Droid.Views;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using Shared;
using Glide = Com.Bumptech.Glide.Glide;
using Com.Bumptech.Glide;
using Cirrious.MvvmCross.Binding.Binders;

namespace com.mivalin.android.core
{
    public class BagsListAdapter : RecyclerView.Adapter
    {
        private WeakReference<Context> _weakContext;
        private LayoutInflater inflater;
        /// <summary>
        /// Quantity choices for the picker, filled by LimitSpinnerQuantity; each call appends, so a
        /// second call repeats the values.
        /// </summary>
        private List<int> spinnerList = new List<int>();
        private ObservableCollection<ScannedItem> _bags;
        private IMvxMessenger messenger;

        public BagsListAdapter(Context context, ObservableCollection<ScannedItem> dataSource)
        {
            _weakContext = new WeakReference<Context>(context);
            this._bags = dataSource;
            inflater = LayoutInflater.From(context);
            messenger = Mvx.Resolve<IMvxMessenger>();
        }

        /// <summary>
        /// Fills the quantity choices from 1 up to a localized limit capped at 100: a limit of 12
        /// gives 1 to 12, and a limit of 250 gives 1 to 100. int.Parse throws if the localized text
        /// is not a whole number, and a limit below 1 adds nothing.
        /// </summary>
        public void LimitSpinnerQuantity()
        {
            int LimitSpinner = int.Parse(LanguageUtils.LocalizedString("limitedSpinnerQuantity"));
            for (int spinner = 1; spinner <= (LimitSpinner < 100 ? LimitSpinner : 100); spinner++)
            {
                spinnerList.Add(spinner);
            }
        }

        public override int ItemCount
        {
            get
            {
                return _bags.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            LargeRowTemplate baseHolder = holder as LargeRowTemplate;
            ScannedItem item = _bags[position];

            if (baseHolder is LargeRegularRowWithTagsTemplate)
            {
                LargeRegularRowWithTagsTemplate regularHolder = baseHolder as LargeRegularRowWithTagsTemplate;

                // Tag views are cleared first because the holder may be recycled from a row that
                // already had a promotion tag; only the first promotion's description is shown.
                regularHolder.tagsLayout.RemoveAllViews();
                // Invisible rather than Gone keeps the row's spacing unchanged.
                regularHolder.depositText.Visibility = ViewStates.Invisible;
                regularHolder.depositAmount.Visibility = ViewStates.Invisible;
                if (item.promotions != null && item.promotions.Count > 0)
                {
                    regularHolder.tagsLayout.AddView(new PromotionTagTextView());

                    regularHolder.promoTextTv.Text = item.promotions[0].description;
                }
            }

            // Each type check runs on its own, so a holder that matches both templates gets both
            // blocks.
            if (baseHolder is LargeRegularRowTemplate)
            {
                LargeRegularRowTemplate LargeHolder = baseHolder as LargeRegularRowTemplate;
                LargeHolder.tvItemName.Text = item.item.shortName;

                // A decimal point is forced so prices read the same under any device locale, e.g.
                // 2.5 rather than 2,5.
                System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
                nfi.NumberDecimalSeparator = ".";

                var itemPrice = item.unitPrice.ToString(nfi);
                double sum = 0;
                if (item.rewards != null)
                {
                    sum = item.rewards.Sum(r => r.reductionPrice);
                }

                // The second price is the line price minus all reward reductions: a price of 6.00
                // with rewards of 1.00 and 0.50 shows 4.5.
                var itemPrice2 = (item.price - sum).ToString(nfi);

                LargeHolder.tvItemPrice.Text = itemPrice;
                LargeHolder.tvItemPrice2.Text = itemPrice2;


                Button spinnerButton = LargeHolder.tvQuantity2 as Button;
                spinnerButton.Text = item.quantity + "";
                // The position is stored in the tag and read back at click time to find the item.
                // It is reset on every bind, so a recycled button refers to its current row.
                spinnerButton.Tag = position;
                spinnerButton.SetOnClickListener(new ButtonOnClickListener(() =>
                {
                    Context context;
                    _weakContext.TryGetTarget(out context);
                    PosPaymentView pv = context as PosPaymentView;
                    ListView listQty = new ListView(context);
                    ArrayAdapter<int> dataAdapter = new ArrayAdapter<int>(context, Resource.Layout.spinner_text_view, spinnerList);
                    listQty.Adapter = dataAdapter;
                    Shared.ScannedItem scannedItem = _bags[int.Parse(spinnerButton.Tag.ToString())];
                    pv.addListToMainView(dataAdapter, spinnerButton, scannedItem);
                }));


                // The add and delete buttons also carry their position in the tag, because the
                // host's AddItem and DeleteItem receive only the button.
                LargeHolder.ibAddButton.Tag = position;
                LargeHolder.ibAddButton.SetOnClickListener(new ButtonOnClickListener(() =>
                {
                    Context context;
                    _weakContext.TryGetTarget(out context);
                    PosPaymentView pv = context as PosPaymentView;
                    pv.AddItem(LargeHolder.ibAddButton);
                }));

                LargeHolder.ibDeleteButton.Tag = position;
                LargeHolder.ibDeleteButton.SetOnClickListener(new ButtonOnClickListener(() =>
                {
                    Context context;
                    _weakContext.TryGetTarget(out context);
                    PosPaymentView pv = context as PosPaymentView;
                    pv.DeleteItem(LargeHolder.ibDeleteButton);
                }));

                // The same missing-image drawable serves as the placeholder while loading and as
                // the fallback when the load fails.
                int resource = Resource.Drawable.image_missing2;
                Glide.With(Android.App.Application.Context)
                            .Load(item.item.imageUrl)
							.Placeholder(resource)
							.Error(resource)
							.Into(LargeHolder.ivItemImage2);

                LargeHolder.vscTv.Visibility = ViewStates.Invisible;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch (viewType)
            {
                case (int)RowTypes.LARGE_ROW_REGULAR_ITEM:
                    var largeRegularView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.items_list_view_regular_item, parent, false);
                    return new LargeRegularRowTemplate(largeRegularView, null);
                case (int)RowTypes.LARGE_REGULAR_ITEM_WITH_TAGS:
                    var largeRegularViewTags = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.items_list_view_regular_item_with_tags, parent, false);
                    return new LargeRegularRowWithTagsTemplate(largeRegularViewTags, null);
            }

            return null;
        }

        public override int GetItemViewType(int position)
        {
            var item = _bags[position];
            bool specialWeightedItem = item.weight > 0 || item.isWeightedItem;
            RowTypes type;
            // A deposit, at least one promotion, a tag or an age restriction each selects the
            // tagged layout; every other item uses the plain row.
            if (item.hasDeposit || (item.promotions != null && item.promotions.Count > 0 || item.tagged || item.ageRestriction))
            {
                type = RowTypes.LARGE_REGULAR_ITEM_WITH_TAGS;
            }
            else
            {
                type = RowTypes.LARGE_ROW_REGULAR_ITEM;
            }

            return (int)type;
        }
    }
}
