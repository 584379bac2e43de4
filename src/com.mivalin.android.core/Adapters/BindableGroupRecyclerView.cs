using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using com.mivalin.android.core;
using RecyclerView = Android.Support.V7.Widget.RecyclerView;
using Shared;
using System;
using System.Linq;
using Cirrious.CrossCore;
using Android.App;
using Android.Graphics;

namespace com.mivalin.android.core
{
    public class BindableGroupRecyclerView : RecyclerView
    {
        Context mContext;
        public BindableGroupRecyclerAdapter mAdapter { get; private set; }

        public BindableGroupRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            mContext = context;
            IClickListener clickListener = new ClickListener(
                (view, position) =>
                {
                    int lastClickedPosition = mAdapter.ClickedRowPosition;
                    // Clicking the row that is already selected clears the selection (-1); any
                    // other click selects the new row.
                    mAdapter.ClickedRowPosition = mAdapter.ClickedRowPosition == position ? -1 : position;
                    bool cliceLocationChanged = mAdapter.ClickedRowPosition != -1 && lastClickedPosition != -1;
                    if (cliceLocationChanged)
                    {
                        // When the selection moves, one range covers both rows. For example, old 2
                        // and new 5 give start 2 and count 4, so the rows in between are rebound
                        // too.
                        int fromPosOld = mAdapter.ClickedRowPosition < lastClickedPosition ? mAdapter.ClickedRowPosition : lastClickedPosition;
                        int toPosOld = mAdapter.ClickedRowPosition > lastClickedPosition ? mAdapter.ClickedRowPosition : lastClickedPosition;
                        CustomNotifyItemRangeChanged(fromPosOld, toPosOld - fromPosOld + 1);
                    }
                    else if (mAdapter.ClickedRowPosition != -1)
                    {
                        CustomNotifyItemRangeChanged(mAdapter.ClickedRowPosition, 1);
                    }
                    else if (lastClickedPosition != -1)
                    {
                        CustomNotifyItemRangeChanged(lastClickedPosition, 1);
                    }
                    else
                    {
                        // Neither the old nor the new selection is set, so the whole list is
                        // refreshed.
                        CustomNotifyItemRangeChanged(0, mAdapter.ItemsSource.Count);
                    }
                },
                null);

            mAdapter = new BindableGroupRecyclerAdapter(context, clickListener);
            mAdapter.LimitSpinnerQuantity();
            SetLayoutManager(new LinearLayoutManager(context, LinearLayoutManager.Vertical, reverseLayout: false));
            SetAdapter(mAdapter);


            //this part sets the swipe functionality
            bool didAnimateFirstRowSwipe = (bool)AppManager.instance.GetObjectFromAdditionalAttributes(AppManager.DidAnimateSwipeFirstRowKey);
            bool animationsAreEnabled = bool.Parse(LanguageUtils.LocalizedString("useAnimations"));
            // Swiping is enabled at once only if the first-row swipe animation has already played
            // or animations are off. Otherwise AttachToRecyclerView must be called later.
            // bool.Parse throws unless the localized string is "true" or "false".
            if (didAnimateFirstRowSwipe || !animationsAreEnabled)
            {
                AttachToRecyclerView();
            }
        }
        public void AttachToRecyclerView()
        {
            // Repeated calls keep the first helper.
            if (swipeHelper == null)
            {
                swipeHelper = new SwipeHelper(mContext, this);
            }
        }
        private SwipeHelper swipeHelper = null;

        //we use these methods because we want to remove first the delete menu(swipe reset) if its open position is in the update range
        //Beside that our animations for the itemChange can allow multiple updates in a single render cycle for the RecyclerView removal animation (see this from the recyclerview docs: Adding a new Item: We need to animate addition and removal differently because animating views that are added and animating views that were removed looks different. When an item is added, you should play animation to make it visible. In our example, the fade in animation.)
        //so we need to remove the menu only for a single update of the recycler view and thus we call these methods
        public void CustomNotifyItemChanged(int position = -1, int anotherPosition = -1)
        {
            RemoveDeleteButtonFromSwipedPos();
            if (position != -1)
            {
                mAdapter.NotifyItemChanged(position);
            }
            // This skips a second notification when both positions name the same row.
            if (anotherPosition != -1 && anotherPosition != position)
            {
                mAdapter.NotifyItemChanged(anotherPosition);
            }
        }

        private void CustomNotifyItemRangeChanged(int positionStart, int itemCount)
        {
            RemoveDeleteButtonFromSwipedPos();
            // The notification is skipped only when both arguments are -1.
            if (positionStart != -1 || itemCount != -1)
            {
                mAdapter.NotifyItemRangeChanged(positionStart, itemCount);
            }
        }
        public void RemoveDeleteButtonFromSwipedPos(int indexDeleted = -1)
        {//we check if the deleted item is up the list if so decrease the remove pos by 1 so the remove menu will pop down but not close while being shown (because a new item will drop down to its place
            if (swipeHelper != null)
            {
                if (swipeHelper.swipedPos != -1)
                {
                    if (indexDeleted != -1 && indexDeleted < swipeHelper.swipedPos)
                    {//because we don't wan't the animations to be triggered (because our item delete action will handle the animation) we will update our value manually
                        // The open menu is kept on its row after an item above it is deleted. For
                        // example, swiped 5 and deleted 2 give 4.
                        swipeHelper.swipedPos--;
                    }
                    swipeHelper.recoverQueue.Add(swipeHelper.swipedPos);
                    swipeHelper.recoverSwipedItem();
                    // Resetting to -1 makes later calls do nothing until another row is swiped.
                    swipeHelper.swipedPos = -1;
                }
            }
        }
    }
}
