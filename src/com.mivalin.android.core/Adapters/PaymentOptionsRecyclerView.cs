/*
 * Recycler view inflated from layout XML that creates its own payment options adapter and a
 * vertical linear layout. The adapter binds to the view model in its constructor, so the inflating
 * context must be the payment options screen.
 */
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Droid.Views;
using Shared;

namespace com.mivalin.android.core
{
    public class PaymentOptionsRecyclerView : RecyclerView
    {
        public PaymentOptionsRecyclerAdapter mAdapter { get; private set; }
        private Context mContext;

        public PaymentOptionsRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.mContext = context;
            this.mAdapter = new PaymentOptionsRecyclerAdapter(context);
            this.SetLayoutManager(new LinearLayoutManager(context, LinearLayoutManager.Vertical, false));
            this.SetAdapter(this.mAdapter);
        }
    }
}
