/*
 * Builds a RecyclerView list describing the app's active order for an admin screen. The
 * constructor reads AppManager.instance.activeOrder once and fixes the rows: a title row with item
 * count and total price, followed by at most one status row. GetItemViewType maps position 0 to a
 * title cell and every later position to a status cell. OnCreateViewHolder then inflates the
 * matching layout, and OnBindViewHolder hands the row's model to the holder. The status holder
 * turns an OrderFilterStatus into a background, colour, icon and localized text. For failed
 * validation, it adds a subtitle stating how far the weight was over or under.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.Constraints;
using Android.Support.V7.Widget;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core
{

    public class AdminOrderAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// This list is filled only in the constructor, so the rows are never updated while the
        /// adapter is alive.
        /// </summary>
        private List<AdminOrderBaseModel> items = new List<AdminOrderBaseModel>();
        public AdminOrderAdapter()
        {
            // The order is read at construction time, so the adapter must be created after an
            // active order exists.
            SmartOrder order = AppManager.instance.activeOrder;
            OrderHeaderType headerType = new OrderHeaderType(order);

            // The title row is always added first, and GetItemViewType relies on it being at index
            // 0.
            items.Add(new AdminOrderTitleModel(order.totalItems, order.totalPrice));

            OrderFilterStatus status = headerType.GetFilterStatus();
            if (status == OrderFilterStatus.FailedValidation)
            {
                // The number of failed attempts is taken as the length of the validation details
                // array.
                int failAttempts = headerType.validation.details.Length;
                GaussianValidatorResult attemptResult = headerType.validation?.lastValidation?.gaussianValidatorResult;
                // If the last validation has no gaussian result, no status row is added, and the
                // list holds only the title.
                if (attemptResult != null)
                {
                    // The difference is signed. For example, real 5.30 and gross 5.00 give +0.30,
                    // shown as overweight, while real 4.75 gives -0.25, shown as underweight.
                    double overUnder = attemptResult.realWeight - attemptResult.grossWeight;
                    items.Add(new AdminOrderStatusFailedModel(failAttempts, overUnder));
                }
            }
            else
            {
                items.Add(new AdminOrderStatusModel(status));
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The view type is the int produced by GetItemViewType and cast back. Anything other
            // than Title gets a status cell.
            AdminCellTypes cellType = (AdminCellTypes)viewType;
            if (cellType == AdminCellTypes.Title)
            {
                View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.admin_order_title_cell, parent, false);
                return new AdminOrderTitleCellViewHolder(v);
            }
            else
            {
                View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.admin_order_cell, parent, false);
                return new AdminOrderStatusCellViewHolder(v);
            }

        }

        /// <summary>
        /// AdminOrderStatusFailedModel derives from AdminOrderStatusModel, so failed rows go
        /// through the status branch. setStatusDetails then detects them.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {

            AdminOrderBaseModel model = items[position];
            if (model is AdminOrderTitleModel)
            {
                ((AdminOrderTitleCellViewHolder)holder).setTitleDetails((AdminOrderTitleModel)items[position]);
            }
            else if (model is AdminOrderStatusModel)
            {
                ((AdminOrderStatusCellViewHolder)holder).setStatusDetails((AdminOrderStatusModel)items[position]);
            }
        }

        public override int GetItemViewType(int position)
        {
            // Only position 0 is a title cell. This matches the constructor, which always puts the
            // title model first.
            if (position == 0)
            {
                return (int)AdminCellTypes.Title;
            }
            else
            {
                return (int)AdminCellTypes.Status;
            }
        }

        public override int ItemCount => items.Count;

        /// <summary>
        /// Holds the views of the title row. The JNI-handle constructor lets the Android runtime
        /// recreate the holder without binding any views.
        /// </summary>
        public class AdminOrderTitleCellViewHolder : RecyclerView.ViewHolder
        {
            internal CurrencyTextView totalPriceTV;
            internal TextView totalTV;
            internal TextView adminTitleItemCountTV;

            public AdminOrderTitleCellViewHolder(View itemView) : base(itemView)
            {
                totalPriceTV = itemView.FindViewById<CurrencyTextView>(Resource.Id.adminOrderTotalPriceTV);
                totalTV = itemView.FindViewById<TextView>(Resource.Id.adminOrderTitleTotalTV);
                adminTitleItemCountTV = itemView.FindViewById<TextView>(Resource.Id.adminTitleItemCountTV);
            }

            public AdminOrderTitleCellViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            internal void setTitleDetails(AdminOrderTitleModel model)
            {
                // The price is shown using the default ToString formatting of the double, for
                // example 12.5 rather than 12.50.
                totalPriceTV.Text = $"{model.totalItemPrice}";
                // The count is wrapped in a bold tag and parsed as HTML. For example, 3 items
                // becomes "<b>3</b>" followed by the localized "multiItems" text.
                string itemTotalText = string.Format("<b>{0}</b> {1}", model.totalItemNumber, LanguageUtils.LocalizedString("multiItems"));
                adminTitleItemCountTV.TextFormatted = Android.Text.Html.FromHtml(itemTotalText);
            }
        }

        public class AdminOrderStatusCellViewHolder : RecyclerView.ViewHolder
        {
            internal TextView titleTV;
            internal TextView subTitleTV;
            /// <summary>
            /// This container receives the status background drawable.
            /// </summary>
            internal ConstraintLayout backgorund; //constraint layout
            internal ImageView iconIv;

            public AdminOrderStatusCellViewHolder(View itemView) : base(itemView)
            {
                titleTV = itemView.FindViewById<TextView>(Resource.Id.adminOrderTV);
                subTitleTV = itemView.FindViewById<TextView>(Resource.Id.adminOrderBottomTV);
                iconIv = itemView.FindViewById<ImageView>(Resource.Id.adminOrderCellIcon);
                backgorund = itemView.FindViewById<ConstraintLayout>(Resource.Id.admin_order_status_background);
            }

            public AdminOrderStatusCellViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// The shared colour, icon and background come from the status. A failed row also shows
            /// the subtitle and replaces the empty title text with the attempt count.
            /// </summary>
            internal void setStatusDetails(AdminOrderStatusModel model)
            {

                StatusUI statusCellUI = getStatusCellUI(model.status);

                if (model is AdminOrderStatusFailedModel)
                {
                    AdminOrderStatusFailedModel failedModel = (AdminOrderStatusFailedModel)model;

                    subTitleTV.Visibility = ViewStates.Visible;
                    subTitleTV.SetTextColor(statusCellUI.textColor);
                    // A positive difference picks the overweight text. Zero or negative picks the
                    // underweight text.
                    string failKey = failedModel.overUnder > 0 ? "transactionValidationOverweight" : "transactionValidationUnderweight";
                    // The magnitude is formatted to two decimals, so -0.254 becomes "0.25".
                    string overUnder = string.Format("{0:0.00}", Math.Abs(failedModel.overUnder));
                    failKey = LanguageUtils.LocalizedString(failKey);
                    // The "{0}" placeholder in the localized text is replaced literally rather
                    // than through string.Format.
                    failKey = failKey.Replace("{0}", overUnder);
                    subTitleTV.Text = failKey;
                    // For example, 2 attempts gives "2 " followed by the localized
                    // "transactionValidationFailed" text.
                    statusCellUI.text = string.Format("{0} {1}", failedModel.failedAttemptNum, LanguageUtils.LocalizedString("transactionValidationFailed"));
                }
                titleTV.Text = statusCellUI.text;
                titleTV.SetTextColor(statusCellUI.textColor);
                iconIv.SetImageDrawable(statusCellUI.icon);
                backgorund.Background = statusCellUI.background;

            }

            /// <summary>
            /// Resources are loaded from the application context.
            /// </summary>
            private StatusUI getStatusCellUI(OrderFilterStatus modelStatus)
            {
                Context context = Android.App.Application.Context;
                Drawable background;
                int colorValue;
                string statusText;
                Drawable icon;
                switch (modelStatus)
                {
                    case OrderFilterStatus.Paid:
                        background = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_paid_background);
                        colorValue = ContextCompat.GetColor(context, Resource.Color.OrderPaidIndicationBorder);
                        statusText = LanguageUtils.LocalizedString("transactionPaid");
                        icon = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_cell_paid_icon);
                        break;
                    case OrderFilterStatus.PendingApproval:
                        background = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_pending_background);
                        colorValue = ContextCompat.GetColor(context, Resource.Color.PendingAprrovalIndicationBorder);
                        statusText = LanguageUtils.LocalizedString("transactionPendingApproval");
                        icon = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_cell_pending_approval_icon);
                        break;
                    case OrderFilterStatus.Validated:
                        // Validated and PendingPayment reuse the paid background and border
                        // colour, and differ only in text and icon.
                        background = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_paid_background);
                        colorValue = ContextCompat.GetColor(context, Resource.Color.OrderPaidIndicationBorder);
                        statusText = LanguageUtils.LocalizedString("transactionValidated");
                        icon = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_cell_validated_icon);
                        break;
                    case OrderFilterStatus.PendingPayment:
                        background = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_paid_background);
                        colorValue = ContextCompat.GetColor(context, Resource.Color.OrderPaidIndicationBorder);
                        statusText = LanguageUtils.LocalizedString("transactionPendingPayment");
                        icon = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_cell_pending_payment_icon);
                        break;
                    case OrderFilterStatus.Cancelled:
                        background = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_cancelled_background);
                        colorValue = ContextCompat.GetColor(context, Resource.Color.OrderFinishedIndicationBorder);
                        statusText = LanguageUtils.LocalizedString("transactionCancelled");
                        icon = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_cell_cancelled_icon);
                        break;
                    case OrderFilterStatus.InProgress:
                        background = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_active_background);
                        colorValue = ContextCompat.GetColor(context, Resource.Color.OrderActiveIndicationBorder);
                        statusText = LanguageUtils.LocalizedString("transactionInProgress");
                        icon = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_cell_in_progress_icon);
                        break;
                    case OrderFilterStatus.FailedValidation:
                        background = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_failed_background);
                        colorValue = ContextCompat.GetColor(context, Resource.Color.FailedVlidationIndicationBorder);
                        // The title stays empty here, because setStatusDetails supplies the
                        // failed-row text itself.
                        statusText = "";
                        icon = ContextCompat.GetDrawable(context, Resource.Drawable.admin_order_cell_failed_validation_icon);
                        break;
                    default:
                        // An unlisted status returns an empty StatusUI, with null text, drawables
                        // and a default colour, and setStatusDetails applies these as they are.
                        return new StatusUI();
                }
                Color textColor = new Color(colorValue);
                return new StatusUI(background, textColor, icon, statusText);
            }

            /// <summary>
            /// A plain holder for the four visual values of a status row.
            /// </summary>
            private class StatusUI
            {
                public string text;
                public Color textColor;
                public Drawable background;
                public Drawable icon;
                public StatusUI()
                {
                }

                public StatusUI(Drawable background, Color textColor, Drawable icon, string text) {
                    this.text = text;
                    this.textColor = textColor;
                    this.background = background;
                    this.icon = icon;
                }
            }
        }

    }
}
