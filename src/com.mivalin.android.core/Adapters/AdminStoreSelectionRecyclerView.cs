/*
 * A grid of stores for the admin to pick from. It sizes its columns from the android:columnWidth
 * layout attribute and creates its own store selection adapter from the inflating context.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;

namespace com.mivalin.android.core
{
    public class AdminStoreSelectionRecyclerView : RecyclerView
    {
        GridLayoutManager manager;
        bool didSetItemDecoration; 

        public AdminStoreSelectionRecyclerAdapter mAdapter { get; private set; }
        int columnWidth = -1;
        public AdminStoreSelectionRecyclerView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
            int[] attrsArray = { Android.Resource.Attribute.ColumnWidth };
            var array = context.ObtainStyledAttributes(attrs, attrsArray);
            // If the layout sets no columnWidth, the value stays -1 and the grid stays at one
            // span.
            columnWidth = array.GetDimensionPixelSize(0, -1);

            array.Recycle();

            manager = new GridLayoutManager(context, 1);
            this.SetLayoutManager(manager);

            mAdapter = new AdminStoreSelectionRecyclerAdapter(context);
            HasFixedSize = true;
            SetAdapter(mAdapter);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            if (columnWidth > 0)
            {
                // Span count is the measured width divided by the column width, never below 1. For
                // example, 900 px with 400 px columns gives 2.
                int spanCount = Math.Max(1, MeasuredWidth / columnWidth);
                manager.SpanCount = spanCount;

                setItemDecoration(spanCount);
            }
           
        }

        void setItemDecoration(int spanCount)
        {
            // Only the first measure adds the 40 px margin decoration, so its column count is
            // fixed at that first span count.
            if (didSetItemDecoration) { return; }

            didSetItemDecoration = true;

            AddItemDecoration(new MarginItemDecoration(40, spanCount));
        }
    }
}
