/*
 * A RecyclerView meant to be declared in layout XML. On inflation it sets itself up with a
 * vertical, non-reversed linear layout and a new AdminOrderDetailsRecyclerAdapter, which it
 * exposes as mAdapter.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Util;

namespace com.mivalin.android.core
{
    public class AdminOrderDetailsRecyclerView :
        RecyclerView
    {
        public AdminOrderDetailsRecyclerAdapter mAdapter
        {
            get; private set;
        }

        public AdminOrderDetailsRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            mAdapter = new AdminOrderDetailsRecyclerAdapter();

            SetLayoutManager(new LinearLayoutManager(context, LinearLayoutManager.Vertical, false));

            SetAdapter(mAdapter);
        }
    }
}
