/*
 * Lists the stores an admin can pick, one row per store activity. Each row shows the store name
 * and either a red ordering-inactive note or the count of orders in process. An MvvmCross binding
 * built in the constructor pushes the view model's filtered store activities into StoreActivities,
 * and every push redraws the list. A tap runs the view model's store selection command with the
 * tapped entry, so the context must be the store selection activity.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    public class AdminStoreSelectionRecyclerAdapter : RecyclerView.Adapter
    {
        List<StoreActivity> _storeActivities;
        public List<StoreActivity> StoreActivities
        {
            get
            {
                return _storeActivities;
            }
            set
            {
                // Replacing the list redraws every row, which is how each binding update reaches
                // the screen.
                _storeActivities = value;
                NotifyDataSetChanged();
            }
        }

        WeakReference<Context> _weakContext;
        IClickListener clickListener;
        public AdminStoreSelectionRecyclerAdapter(Context context)
        {
            _weakContext = new WeakReference<Context>(context);
            clickListener = new ClickListener(OnClick);

            //create bindings
            var set = this.CreateBinding(context as AdminStoreSelectionView);
            set.For(src => src.StoreActivities).To<AdminStoreSelectionViewModel>(vm => vm.storeActivityModelInspector.FilteredStoreActivities).Apply();
        }

        public override int ItemCount
        {
            get
            {
                return StoreActivities.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {


            AdminStoreSelectionViewHolder vh = holder as AdminStoreSelectionViewHolder;
            var storeActivity = StoreActivities[position];

            vh.storeNameTextView.Text = storeActivity.store.name;
            // Stores with ordering inactive show only the localized note, coloured red across its
            // whole length, instead of an order count.
            if(storeActivity.store.isOrderingInactive)
            {
                var text = LanguageUtils.LocalizedString("orderingInactive");
                Android.Text.ISpannable activeOrdersText = new Android.Text.SpannableString(text);
                Android.Graphics.Color redColor = new Android.Graphics.Color(239, 83, 80);
                activeOrdersText.SetSpan(new Android.Text.Style.ForegroundColorSpan(Android.Graphics.Color.Red), 0, text.ToString().Length, Android.Text.SpanTypes.ExclusiveExclusive);
                // Passing the Spannable buffer type keeps the colour span attached when the text
                // view stores the text.
                vh.activeOrdersTextView.SetText(activeOrdersText, TextView.BufferType.Spannable);
            }
            else
            {
                // The text is the in-process count, a space and a localized label. Only the digits
                // are coloured blue, so for a count of 12 the span covers characters 0 to 2.
                var activeOrdersNumber = storeActivity.orderCounter.inProcess;
                var activeOrdersStr = activeOrdersNumber + " " + LanguageUtils.LocalizedString("activeOrdersNumber");
               Android.Text.ISpannable activeOrdersText = new Android.Text.SpannableString(activeOrdersStr);

                Android.Graphics.Color blueColor = new Android.Graphics.Color(30, 175, 237);
                activeOrdersText.SetSpan(new Android.Text.Style.ForegroundColorSpan(blueColor), 0, activeOrdersNumber.ToString().Length, Android.Text.SpanTypes.ExclusiveExclusive);
                vh.activeOrdersTextView.SetText(activeOrdersText, TextView.BufferType.Spannable);
                
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.admin_store_selection_row, parent, false);

            return new AdminStoreSelectionViewHolder(itemView, clickListener);

        }

        /// <summary>
        /// Maps the position from the view holder back to a store activity and runs the selection
        /// command with it.
        /// </summary>
        void OnClick(Android.Views.View view, int position)
        {
            var storeActivity = StoreActivities[position];
            Context context;
            _weakContext.TryGetTarget(out context);
            (context as AdminStoreSelectionView).ViewModel.StoreSelectedCommand.Execute(storeActivity);
        }
    }
}
