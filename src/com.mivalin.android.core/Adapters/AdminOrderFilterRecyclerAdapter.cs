/*
 * Feeds the order filter list with checkbox rows taken from the order list activity's view model.
 * Each row gets a status colour marker, and a Total row is kept in step with the other filters.
 * Checkbox changes reach onCheckboxChange through a click listener handed to every view holder.
 * The adapter holds its context only weakly, so a tap that arrives after the activity is gone is
 * ignored.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Support.V7.Widget;
using Shared;
using Cirrious.MvvmCross.Binding.BindingContext;
using Android.Widget;
using Android.Graphics;
using Android.Support.V4.Content;

namespace com.mivalin.android.core
{
    public class AdminOrderFilterRecyclerAdapter : RecyclerView.Adapter
    {
        IClickListener clickListener;
        /// <summary>
        /// A weak reference keeps the adapter from holding the activity alive.
        /// </summary>
        WeakReference<Context> _weakContext;

        List<OrderFilter> _filters;
        public List<OrderFilter> Filters
        {
            get
            {
                return _filters;
            }
            set
            {
                // Setting the list redraws every row. Changes made inside the list's items need
                // their own notify calls, as onCheckboxChange makes.
                _filters = value;
                NotifyDataSetChanged();
            }
        }

        public override int ItemCount
        {
            get
            {
                return Filters.Count;
            }
        }

        public AdminOrderFilterRecyclerAdapter(Context context)
        {
            _weakContext = new WeakReference<Context>(context);
            clickListener = new ClickListener(onCheckboxChange);

            // The context must be an AdminOrderListView. The adapter uses the view model's own
            // list, so ticking a box changes the view model's filters directly.
            Filters = (context as AdminOrderListView).ViewModel.orderFilters;
        }

        void onCheckboxChange(View view, int position, bool isChecked)
        {
            Context context;
            _weakContext.TryGetTarget(out context);
            if (context == null) { return; }

            OrderFilter tappedFilter = Filters[position];
            tappedFilter.IsChecked = isChecked;

            // Ticking or clearing Total copies that state to every filter, Total included, and
            // redraws all rows.
            if(tappedFilter.Status == OrderFilterStatus.Total)
            {
                foreach (OrderFilter filter in Filters)
                {
                    filter.IsChecked = tappedFilter.IsChecked;
                }

                NotifyDataSetChanged();

                return;
            }

            // Otherwise Total is recomputed as true only when every non-Total filter is checked.
            // For example, with three status filters and two checked, checking the third sets
            // Total to true.
            bool allFiltersAreChecked = true;
            foreach (OrderFilter filter in Filters)
            {
                if (filter.Status != OrderFilterStatus.Total && !filter.IsChecked)
                {
                    allFiltersAreChecked = false;
                    break;
                }
            }


            // Assumes the Total filter sits at index 0, and refreshes only that row, and only when
            // its state actually changes.
            var totalFilter = Filters[0];
            if (totalFilter.IsChecked != allFiltersAreChecked)
            {
                totalFilter.IsChecked = allFiltersAreChecked;
                NotifyItemChanged(0);
            }
        }
     
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            AdminOrderFilterViewHolder vh = holder as AdminOrderFilterViewHolder;
            var filter = Filters[position];
            var status = filter.Status;
            // Rows are recycled, so the optional currency mark and tick are hidden first and shown
            // again only by the statuses that need them.
            vh.currencyTextView.Visibility = ViewStates.Gone;
            vh.validatedImageView.Visibility = ViewStates.Gone;

            Context context;
            _weakContext.TryGetTarget(out context);
            var res = context.Resources;
            int colorResource = Android.Support.V4.Content.ContextCompat.GetColor(context, Resource.Color.OrderValidatedIndication);
            Color greenColor = new Color(colorResource);

            int indicationResource = 0;
            switch (status)
            {
                case OrderFilterStatus.PendingApproval:
                    indicationResource = Resource.Drawable.adminOrderPendingAprrovalIndication;
                    break;

                case OrderFilterStatus.FailedValidation:
                    indicationResource = Resource.Drawable.adminOrderFailedVlidationIndication;
                    break;

                case OrderFilterStatus.InProgress:
                    indicationResource = Resource.Drawable.adminOrderActiveIndication;
                    break;

                case OrderFilterStatus.Validated:
                    indicationResource = Resource.Drawable.adminOrderValidatedIndication;
                    vh.validatedImageView.Visibility = ViewStates.Visible;
                    vh.validatedImageView.SetColorFilter(greenColor, Android.Graphics.PorterDuff.Mode.SrcAtop);
                    break;

                case OrderFilterStatus.PendingPayment:
                    // Pending payment reuses the validated marker and adds a green dollar sign in
                    // place of the tick.
                    indicationResource = Resource.Drawable.adminOrderValidatedIndication;
                    vh.currencyTextView.Text = "$";
                    vh.currencyTextView.Visibility = ViewStates.Visible;
                    vh.currencyTextView.SetTextColor(greenColor);
                    break;

                case OrderFilterStatus.Paid:
                    indicationResource = Resource.Drawable.adminOrderPaidIndication;
                    break;

                case OrderFilterStatus.Cancelled:
                    indicationResource = Resource.Drawable.adminOrderFinishedIndication;
                    break;
            }
            // A status with no case here, such as Total, leaves the resource at 0, which clears
            // the row's background.
            vh.statusView.SetBackgroundResource(indicationResource);
            vh.checkbox.Text = filter.Title;
            vh.checkbox.Checked = filter.IsChecked;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.admin_order_filter_cell, parent, false);

            return new AdminOrderFilterViewHolder(itemView, clickListener);

        }
    }
}
