/*
 * Fills the admin order grid with one row per order, showing its id, item count, total price and a
 * coloured status marker. The list is not set directly: an MvvmCross binding created in the
 * constructor pushes the view model's filtered orders into SmartOrders, and each push redraws the
 * whole grid. A tap on a row is passed back to the same view model. The context must therefore be
 * the order list activity for both the binding and the click path to work.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Cirrious.MvvmCross.Binding.BindingContext;
using Shared;

namespace com.mivalin.android.core
{
    public class AdminOrdersRecyclerAdapter : RecyclerView.Adapter
    {
        List<OrderHeaderType> _smartOrders;
        public List<OrderHeaderType> SmartOrders
        {
            get
            {
                return _smartOrders;
            }
            set
            {
                _smartOrders = value;
                NotifyDataSetChanged();
            }
        }

        WeakReference<Context> _weakContext;
        IClickListener clickListener;

        public AdminOrdersRecyclerAdapter(Context context)
        {
            _weakContext = new WeakReference<Context>(context);
            clickListener = new ClickListener(OnClick);

            //create bindings
            var set = this.CreateBinding(context as AdminOrderListView);
            // Binds SmartOrders one way to the filtered order list of the activity's view model.
            // Each value the binding sets goes through the setter and redraws all rows.
            set.For(src => src.SmartOrders).To<AdminOrderListViewModel>(vm => vm.orderListModelInspector.FilteredOrderes).Apply();
        }

        public override int ItemCount
        {
            get
            {
                return SmartOrders.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var smartOrder = SmartOrders[position];
            AdminOrderRowViewHolder vh = holder as AdminOrderRowViewHolder;
            // Holders are recycled, so the badge and tick are hidden first and turned on again
            // only by the statuses that use them.
            vh.failedValidationTextView.Visibility = ViewStates.Gone;
            vh.validatedImageView.Visibility = ViewStates.Gone;

            vh.orderIdTextView.Text = "" + smartOrder.id;
            vh.itemsTextView.Text = smartOrder.totalItems + " " + LanguageUtils.LocalizedString("totalItems");
            vh.totalPriceTextView.money = smartOrder.totalPrice;

            Context context;
            _weakContext.TryGetTarget(out context);
            var res = context.Resources;
            int colorResource = Android.Support.V4.Content.ContextCompat.GetColor(context, Resource.Color.OrderValidatedIndication);
            int redColorResource = Android.Support.V4.Content.ContextCompat.GetColor(context, Resource.Color.FailedVlidationIndication);
            Color redColor = new Color(redColorResource);
            Color greenColor = new Color(colorResource);

            // The order reports its own filter status. Each case maps to the same marker drawable
            // that the filter list uses for that status.
            var filterStatus = smartOrder.GetFilterStatus();
            int indicationResource = 0;
            switch(filterStatus)
            {
                case OrderFilterStatus.PendingApproval:
                    indicationResource = Resource.Drawable.adminOrderPendingAprrovalIndication;
                    break;

                case OrderFilterStatus.FailedValidation:
                    indicationResource = Resource.Drawable.adminOrderFailedVlidationIndication;
                    // The badge holds one digit, so the count of validation details is capped at
                    // 9. An order with 12 details shows 9.
                    int numberOfValidationErrors = smartOrder.validation.details.Length;
                    if (numberOfValidationErrors > 9) { numberOfValidationErrors = 9; }
                    vh.failedValidationTextView.Text = "" + (numberOfValidationErrors);
                    vh.failedValidationTextView.Visibility = ViewStates.Visible;
                    vh.failedValidationTextView.SetTextColor(redColor);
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
                    indicationResource = Resource.Drawable.adminOrderValidatedIndication;
                    // Pending payment reuses the validation badge to show a green dollar sign
                    // instead of a count.
                    vh.failedValidationTextView.Text = "$";
                    vh.failedValidationTextView.Visibility = ViewStates.Visible;
                    vh.failedValidationTextView.SetTextColor(greenColor);
                    break;

                case OrderFilterStatus.Paid:
                    indicationResource = Resource.Drawable.adminOrderPaidIndication;
                    break;

                case OrderFilterStatus.Cancelled:
                    indicationResource = Resource.Drawable.adminOrderFinishedIndication;
                    break;
            }
            // A status outside the cases leaves the resource at 0, which clears the marker's
            // background.
            vh.statusView.SetBackgroundResource(indicationResource);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.adminOrderCell, parent, false);

            return new AdminOrderRowViewHolder(itemView, clickListener);

        }

        /// <summary>
        /// Looks up the tapped order by the position the view holder reported and hands it to the
        /// view model's orderSelected.
        /// </summary>
        void OnClick(View view, int position)
        {
            Context context;
            _weakContext.TryGetTarget(out context);

           var smartOrder = SmartOrders[position];

            (context as AdminOrderListView).ViewModel.orderSelected(smartOrder);
        }
    }
}
