/*
 * A grid of admin orders whose column count follows its measured width, using the
 * android:columnWidth attribute from its layout. It builds its own orders adapter.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace com.mivalin.android.core
{
    public class AdminOrdersRecyclerView : RecyclerView
    {
        GridLayoutManager manager;
        bool didSetItemDecoration;
        public AdminOrdersRecyclerAdapter mAdapter { get; private set; }

        int columnWidth = -1;
        public AdminOrdersRecyclerView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
            int[] attrsArray = { Android.Resource.Attribute.ColumnWidth };
            var array = context.ObtainStyledAttributes(attrs, attrsArray);
            // Without a columnWidth attribute the width stays -1, and the grid keeps the single
            // span it is created with.
            columnWidth = array.GetDimensionPixelSize(0, -1);

            array.Recycle();

            manager = new GridLayoutManager(context, 1);
            this.SetLayoutManager(manager);

            mAdapter = new AdminOrdersRecyclerAdapter(context);
            HasFixedSize = true;
            SetAdapter(mAdapter);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            if (columnWidth > 0)
            {
                // For example, a view 1000 px wide with 300 px columns gives 3 spans. A view
                // narrower than one column still gets 1.
                int spanCount = Math.Max(1, MeasuredWidth / columnWidth);
                manager.SpanCount = spanCount;

                setItemDecoration(spanCount);
            }

        }

        void setItemDecoration(int spanCount)
        {
            // The margin decoration is added only once, with the span count from the first
            // measure. Later span changes do not update it.
            if (didSetItemDecoration) { return; }

            didSetItemDecoration = true;

            AddItemDecoration(new MarginItemDecoration(24, spanCount));
        }
    }
}
