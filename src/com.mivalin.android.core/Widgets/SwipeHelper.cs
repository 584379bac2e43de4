/*
 * Adds swipe-to-reveal buttons to RecyclerView rows through ItemTouchHelper. During a swipe,
 * OnChildDraw creates a row's buttons once per position in buttonsBuffer, scales the row's offset
 * to the buttons' total width and paints them in the gap. When the swipe completes, OnSwiped makes
 * that row's buttons current for the gesture listener and queues the previously open row in
 * recoverQueue; recoverSwipedItem drains that queue by rebinding rows. MySimpleOnTouchListener and
 * UnderlayButton also write swipedPos and recoverQueue, so the three share that state.
 */
using System;
using System.Collections.Generic;
using System.Json;
using Android.Widget;
using Android.Content;
using Android.Util;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using static Android.Support.V7.Widget.RecyclerView;
using Shared;
using Android.App;
using Android.Views;
using Android.Support.Graphics.Drawable;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V4.Content;
using System.Linq.Expressions;
using Android.Support.V4.Widget;
using Android.Renderscripts;
using com.mivalin.devices.android;
using Android.Graphics.Drawables.Shapes;
using Android.Net.Wifi;
using com.mivalin.devices.api;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Views;
using Android.Hardware;
using System.Security;
using Android.Views.InputMethods;
using Android.Support.V4.Text;
using Android.Support.V4.View;
using static com.mivalin.android.core.ProgressDialog;
using Android.InputMethodServices;
using Android.Text.Style;

namespace com.mivalin.android.core
{
    public class SwipeHelper : ItemTouchHelper.SimpleCallback
    {

        /// <summary>
        /// Positions to rebind so they are drawn closed. Entries of -1 may be queued and are
        /// skipped.
        /// </summary>
        public List<int> recoverQueue;
        internal int BUTTON_WIDTH;
        internal WeakReference<RecyclerView> _weakRecyclerView;
        internal List<UnderlayButton> buttons;
        internal GestureDetector gestureDetector;
        private MySimpleGestureDetector gestureListener;
        /// <summary>
        /// Buttons created while drawing, keyed by adapter position; the dictionary is emptied on
        /// each completed swipe.
        /// </summary>
        private Dictionary<int, List<UnderlayButton>> buttonsBuffer;
        private float swipeThreshold = 0.5f;
        /// <summary>
        /// Position of the row left open, or -1 when no row is open.
        /// </summary>
        public int swipedPos = -1;
        private WeakReference<Android.Content.Context> _weakContext;

        /// <summary>
        /// Weak references keep the helper from holding the RecyclerView and Context alive. Drag is
        /// disabled (0) here, and GetMovementFlags decides the swipe direction actually used.
        /// BUTTON_WIDTH is set last and is 0 before then.
        /// </summary>
        public SwipeHelper(Android.Content.Context context, RecyclerView recyclerView) : base(0, ItemTouchHelper.Left)
        {
            this._weakRecyclerView = new WeakReference<RecyclerView>(recyclerView);
            this.buttons = new List<UnderlayButton>();

            recoverQueue = new List<int>();
            buttonsBuffer = new Dictionary<int, List<UnderlayButton>>();
            _weakContext = new WeakReference<Context>(context);

            var adapter = recyclerView.GetAdapter() as BindableGroupRecyclerAdapter;

            gestureListener = new MySimpleGestureDetector(buttons);
            gestureDetector = new GestureDetector(context, gestureListener);

            MySimpleOnTouchListener onTouchListener = new MySimpleOnTouchListener(this);

            recyclerView.SetOnTouchListener(onTouchListener);

            this.attachSwipe();

            BUTTON_WIDTH = convertDpToPixel(100f);
        }

        /// <summary>
        /// With density 2.75, 100 dp gives Math.Round(275) = 275 px. The Context must still be
        /// alive when this runs.
        /// </summary>
        public int convertDpToPixel(float dp)
        {
            _weakContext.TryGetTarget(out var context);
            float density = context.Resources.DisplayMetrics.Density;
            return (int)Math.Round(dp * density);
        }

        /// <summary>
        /// MakeMovementFlags takes drag first and swipe second, so dragFlags actually picks the
        /// swipe direction: Left when the localized "isLtr" text parses as true, Right otherwise.
        /// Boolean.Parse throws FormatException for any text other than true or false.
        /// </summary>
        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            int dragFlags = 0;
            if(Boolean.Parse(LanguageUtils.LocalizedString("isLtr")))
            {
                dragFlags = ItemTouchHelper.Left;
            } else
            {
                dragFlags = ItemTouchHelper.Right;
            }
            return MakeMovementFlags(0, dragFlags);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return false;
        }

        /// <summary>
        /// If a different row was open before, it is queued to close. The buffered buttons for this
        /// position become the current list for both this class and the gesture listener; when none
        /// were buffered, the current list is emptied.
        /// </summary>
        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            int pos = viewHolder.AdapterPosition;
            if (swipedPos != pos)
            {
                recoverQueue.Add(swipedPos);
            }

            swipedPos = pos;
            if (buttonsBuffer.ContainsKey(swipedPos))
            {
                buttons = buttonsBuffer[swipedPos];
            }
            else
            {
                buttons.Clear();
            }
            gestureListener.buttons = buttons;

            buttonsBuffer.Clear();

            // ItemTouchHelper reads this value as a fraction of the item width. One 200 px button
            // therefore gives 100, far beyond any reachable drag, and no buttons give 0.
            swipeThreshold = 0.5f * buttons.Count * BUTTON_WIDTH;

            recoverSwipedItem();
        }

        public override float GetSwipeThreshold(RecyclerView.ViewHolder viewHolder)
        {
            return swipeThreshold;
        }

        /// <summary>
        /// A tenth of the default minimum fling speed, so a lighter fling already counts as a
        /// swipe.
        /// </summary>
        public override float GetSwipeEscapeVelocity(float defaultValue)
        {
            return 0.1f * defaultValue;
        }

        /// <summary>
        /// Raises the cap on the fling speed that ItemTouchHelper considers to five times the
        /// default.
        /// </summary>
        public override float GetSwipeVelocityThreshold(float defaultValue)
        {
            return 5f * defaultValue;
        }

        public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            int pos = viewHolder.AdapterPosition;
            float translationX = dX;
            var itemView = viewHolder.ItemView;

            // A negative position (NoPosition, for example while the item is being removed)
            // returns without drawing or translating the row.
            if (pos < 0)
            {
                return;
            }

            if (actionState == ItemTouchHelper.ActionStateSwipe)
            {
                if (dX > 0 || dX < 0)
                {
                    List<UnderlayButton> buffer = new List<UnderlayButton>();

                    if(!buttonsBuffer.ContainsKey(pos))
                    {
                        instantiateUnderlayButton(viewHolder, buffer);
                        buttonsBuffer.Add(pos, buffer);
                    }
                    else
                    {
                        buffer = buttonsBuffer[pos];
                    }

                    // Scales the drag so the row slides at most the buttons' total width. On a
                    // 1080 px row with one 200 px button, dX -540 gives -100 and a full -1080
                    // gives -200. An empty buffer gives 0, and the scaled value, not the raw dX,
                    // is what the base call uses to move the view.
                    translationX = dX * buffer.Count * BUTTON_WIDTH / itemView.Width;
                    drawButtons(c, itemView, buffer, pos, translationX);
                }
            }
            base.OnChildDraw(c, recyclerView, viewHolder, translationX, dY, actionState, isCurrentlyActive);

        }

        /// <summary>
        /// Takes positions from the front until the queue is empty, and NotifyItemChanged makes the
        /// adapter rebind and redraw each row. The RecyclerView must still be alive while positions
        /// remain.
        /// </summary>
        public void recoverSwipedItem()
        {
            while(recoverQueue.Count > 0)
            {
                var pos = recoverQueue[0];
                recoverQueue.Remove(pos);
                if (pos > -1)
                {
                    _weakRecyclerView.TryGetTarget(out var recyclerView);
                    recyclerView.GetAdapter().NotifyItemChanged(pos);
                }
            }
        }

        private void drawButtons(Canvas c, View itemView, List<UnderlayButton> buffer, int pos, float dX)
        {
            // RelativeLayout item views get no painted buttons, but the caller still translates
            // them.
            if (itemView is RelativeLayout)
            {
                return;
            }
            if (dX < 0)
            {
                drawButtonsOnRight(c, itemView, buffer, pos, dX);
            }
            else
            {
                drawButtonsOnLeft(c, itemView, buffer, pos, dX);
            }
        }

        private void drawButtonsOnRight(Canvas c, View itemView, List<UnderlayButton> buffer, int pos, float dX)
        {
            float right = itemView.Right;
            // Each button gets an equal share of the revealed gap, laid from the right edge
            // inward. For dX -200 with two buttons on a row ending at 1080, the buttons span 980
            // to 1080 and then 880 to 980.
            var dButtonWidth = (-1 * dX) / buffer.Count;

            foreach (UnderlayButton button in buffer)
            {
                var left = right - dButtonWidth;
                button.onDraw(c, new RectF(left, itemView.Top, right, itemView.Bottom), pos);
                right = left;
            }
        }

        private void drawButtonsOnLeft(Canvas c, View itemView, List<UnderlayButton> buffer, int pos, float dX)
        {
            float left = itemView.Left;
            // Mirror of the right-side case, with buttons laid from the left edge outward.
            var dButtonWidth = dX / buffer.Count;

            foreach (UnderlayButton button in buffer)
            {
                var dButtonRight = dButtonWidth + left;
                button.onDraw(c, new RectF(left, itemView.Top, dButtonRight, itemView.Bottom), pos);
                left = dButtonRight;
            }
        }

        public void attachSwipe()
        {
            ItemTouchHelper touchHelper = new ItemTouchHelper(this);

            _weakRecyclerView.TryGetTarget(out var recyclerView);

            touchHelper.AttachToRecyclerView(recyclerView);
        }

        /// <summary>
        /// Adds one delete button with empty text, no big-row image (0), the small trash-can vector
        /// and the delete color. Its click deletes the tapped position through
        /// BindableGroupRecyclerAdapter, so the RecyclerView's adapter must be of that type.
        /// </summary>
        public void instantiateUnderlayButton(RecyclerView.ViewHolder viewHolder, List<UnderlayButton> underlayButtons)
        {
            var clickListener = new UnderlayButtonClickListener(position =>
            {
                _weakRecyclerView.TryGetTarget(out var recyclerView);

                var adapter = recyclerView.GetAdapter() as BindableGroupRecyclerAdapter;

                adapter.DeleteItemInPosition(position); 
            });

            var removeColor = new Android.Graphics.Color(ContextCompat.GetColor(Application.Context, Resource.Color.deleteItemButtonGradientEnd));

            underlayButtons.Add(new UnderlayButton(
                "",
                0,
                Resource.Drawable.TrashCanSmall,
                removeColor,
                clickListener,
                this
            ));
        }
    }
}
