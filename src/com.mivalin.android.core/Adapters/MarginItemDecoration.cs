/*
 * Adds spacing around grid items. Each item gets a right and a bottom gap, and items in the first
 * row also get a top gap.
 */
using Android.Support.V7.Widget;
using Android.Graphics;
using Android.Views;
using Android.OS;

namespace com.mivalin.android.core
{
    public class MarginItemDecoration : RecyclerView.ItemDecoration
    {

        int spaceHeight;
        int columns;
        public MarginItemDecoration(int spaceHeight, int columns)
        {
            this.spaceHeight = spaceHeight;
            this.columns = columns;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            int position = parent.GetChildAdapterPosition(view);
            // Adapter positions below the column count form the first row. With 3 columns,
            // positions 0, 1 and 2 get the top gap.
            if (position < columns)
            {
                outRect.Top = spaceHeight;
            }

            outRect.Right = spaceHeight;
            outRect.Bottom = spaceHeight;
        }
    }
}
