/*
 * Touch listener that SwipeHelper sets on the RecyclerView while a row is swiped open. Touches
 * over the open row go to the helper's gesture detector so its buttons can be tapped, and a touch
 * elsewhere closes the row. Every path returns false, so the RecyclerView still handles scrolling
 * and swiping.
 */
using Android.Views;
using System;

namespace com.mivalin.android.core
{
    public class MySimpleOnTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        private SwipeHelper helper;

        public MySimpleOnTouchListener(SwipeHelper helper)
        {
            this.helper = helper;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // With no row open, swipedPos is -1 and there is nothing to route.
            if (helper == null || e == null || helper.swipedPos < 0)
            {
                return false;
            }

            Android.Graphics.Point point = new Android.Graphics.Point((int)e.RawX, (int)e.RawY);

            Android.Support.V7.Widget.RecyclerView recyclerView = null;
            helper._weakRecyclerView?.TryGetTarget(out recyclerView);

            if (recyclerView == null)
            {
                return false;
            }

            Android.Support.V7.Widget.RecyclerView.ViewHolder swipedViewHolder = recyclerView.FindViewHolderForAdapterPosition(helper.swipedPos);

            // If the open row has scrolled off screen, no holder is found and the touch is left
            // alone, so the row stays marked open.
            if (swipedViewHolder == null)
            {
                return false;
            }

            View swipeItem = swipedViewHolder.ItemView;
            Android.Graphics.Rect rect = new Android.Graphics.Rect();
            swipeItem.GetGlobalVisibleRect(rect);
            if (e.Action == MotionEventActions.Down || e.Action == MotionEventActions.Up || e.Action == MotionEventActions.Move)
            {
                // Only the vertical band is compared, with screen coordinates on both sides. For
                // an open row spanning Y 400 to 600, a touch at RawY 500 reaches the detector,
                // while one at 700 queues the row for redraw and clears swipedPos.
                if (rect.Top < point.Y && rect.Bottom > point.Y)
                {
                    helper.gestureDetector.OnTouchEvent(e);
                }
                else
                {
                    helper.recoverQueue.Add(helper.swipedPos);
                    helper.swipedPos = -1;
                    helper.recoverSwipedItem();
                }
            }

            return false;
        }
    }
}
