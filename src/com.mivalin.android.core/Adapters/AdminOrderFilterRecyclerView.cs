/*
 * A vertical list that creates its own filter adapter from the inflating context when built from
 * layout XML. That context must be the order list activity the adapter reads its filters from.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace com.mivalin.android.core
{
    public class AdminOrderFilterRecyclerView : RecyclerView
    {

        public AdminOrderFilterRecyclerAdapter mAdapter { get; private set; }
        public AdminOrderFilterRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            mAdapter = new AdminOrderFilterRecyclerAdapter(context);
            this.SetLayoutManager(new LinearLayoutManager(context, LinearLayoutManager.Vertical, false));
            SetAdapter(mAdapter);
        }

    }
}
