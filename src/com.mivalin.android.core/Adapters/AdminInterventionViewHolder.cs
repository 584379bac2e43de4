/*
 * Holds the views of one intervention row and sends taps on the row's layout back to the hosting
 * screen. The context is kept only as a weak reference.
 */
using Android.Content;
using System;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using com.mivalin.android.core.admin;

namespace com.mivalin.android.core
{
    public class AdminInterventionViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        private WeakReference<Context> _weakContext;
        protected IClickListener clickListener;
        public TextView transactionId;
        public TextView messageText;
        public TextView aprrovedText;
        public ImageButton approveIntervention;

        public AdminInterventionViewHolder(View itemView, IClickListener listener, WeakReference<Context> _weakContext) : base(itemView)
        {
            transactionId = itemView.FindViewById<TextView>(Resource.Id.transactionId);
            messageText = itemView.FindViewById<TextView>(Resource.Id.messageText);
            aprrovedText = itemView.FindViewById<TextView>(Resource.Id.aprrovedText);
            approveIntervention = itemView.FindViewById<ImageButton>(Resource.Id.approveIntervention);
            this._weakContext = _weakContext;
            RelativeLayout subRootLayout = itemView.FindViewById<RelativeLayout>(Resource.Id.subRootLayout);
            subRootLayout.SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            Context context;
            // The activity is fetched at tap time from the weak reference. It must still be alive
            // and be an OperatorInterventionView, which then shows a popup for this holder at its
            // current adapter position.
            _weakContext.TryGetTarget(out context);
            (context as OperatorInterventionView).ShowPopup(this, this.AdapterPosition);
        }
    }
}
