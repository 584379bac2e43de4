/*
 * A button painted under a swiped row and hit-tested by tap position. onDraw paints its
 * background, centered text and icon into the rect that SwipeHelper gives it, and stores that rect
 * and the row position. OnClick later checks taps against them, so a button that has not been
 * drawn yet never reports a hit.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using System;

namespace com.mivalin.android.core
{
    public class UnderlayButton
    {
        private String text;
        private int imageResIdForBigRow;
        private int imageResIdForSmallRow;
        private Android.Graphics.Color color;
        private int pos;
        private RectF clickRegion;
        private UnderlayButtonClickListener clickListener;
        private SwipeHelper helper;

        public UnderlayButton(string text, int imageResIdForBigRow, int imageResIdForSmallRow, Android.Graphics.Color color, UnderlayButtonClickListener clickListener, SwipeHelper helper)
        {
            this.text = text;
            this.imageResIdForBigRow = imageResIdForBigRow;
            this.imageResIdForSmallRow = imageResIdForSmallRow;
            this.color = color;
            this.clickListener = clickListener;
            this.helper = helper;
        }

        /// <summary>
        /// On a hit, the open row is queued and closed before the listener runs, using the position
        /// saved at the last draw.
        /// </summary>
        public bool OnClick(float x, float y)
        {
            if (clickRegion != null && clickRegion.Contains(x, y))
            {
                helper.recoverQueue.Add(helper.swipedPos);
                helper.swipedPos = -1;
                helper.recoverSwipedItem();
                clickListener.onClick(pos);
                return true;
            }
            return false;
        }

        public void onDraw(Canvas canvas, RectF rect, int pos)
        {
            Paint p = new Paint();
            p.Color = color;
            canvas.DrawRect(rect, p);
            p.Color = Android.Graphics.Color.White;
            // The text size is in raw pixels, not scaled by display density.
            p.TextSize = 60;

            Android.Graphics.Rect r = new Android.Graphics.Rect();
            var cHeight = rect.Height();
            var cWidth = rect.Width();
            p.TextAlign = Paint.Align.Left;
            p.GetTextBounds(text, 0, text.Length, r);
            // Centers the text's measured bounds in the rect. Empty text has empty bounds, so x
            // and y fall at the rect's center, where the icon is then centered too.
            var x = cWidth / 2f - r.Width() / 2f - r.Left;
            var y = cHeight / 2f + r.Height() / 2f - r.Bottom;
            canvas.DrawText(text, rect.Left + x, rect.Top + y, p);

            Bitmap bitmapForBigRow = BitmapFactory.DecodeResource(Application.Context.Resources, imageResIdForBigRow);
            Bitmap bitmapForSmallRow = getBitmapFromVector(imageResIdForSmallRow);

            if(bitmapForBigRow != null || bitmapForSmallRow != null) 
            {
                Bitmap iconToUse;
                // Rects under 300 px tall prefer the small-row icon and taller ones the big-row
                // icon; each falls back to the other when its bitmap is null.
                if (rect.Height() < 300)
                {
                    iconToUse = (bitmapForSmallRow != null) ? bitmapForSmallRow : bitmapForBigRow;
                }
                else
                {
                    iconToUse = (bitmapForBigRow != null) ? bitmapForBigRow : bitmapForSmallRow;
                }

                canvas.DrawBitmap(iconToUse, rect.Left + x - (iconToUse.Width/2), rect.Top + y - (iconToUse.Height/2), p);
            }
            clickRegion = rect;
            this.pos = pos;
        }

        /// <summary>
        /// Renders the drawable at its intrinsic size into a new ARGB_8888 bitmap. On versions the
        /// check reports above Lollipop the drawable is loaded through ContextCompat, otherwise
        /// through VectorDrawableCompat.
        /// </summary>
        private Bitmap getBitmapFromVector(int drawableId)
        {
            Drawable drawable; 
            if (VersionCheck.IsVersionSdkAbove(Android.OS.BuildVersionCodes.Lollipop))
            {
                drawable = global::Android.Support.V4.Content.ContextCompat.GetDrawable(global::Android.App.Application.Context, drawableId);
            }
            else
            {
                drawable = global::Android.Support.Graphics.Drawable.VectorDrawableCompat.Create(global::Android.App.Application.Context.Resources, drawableId, global::Android.App.Application.Context.Theme);
            }
            Bitmap bitmap = Bitmap.CreateBitmap(drawable.IntrinsicWidth, drawable.IntrinsicHeight, Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(bitmap);
            drawable.SetBounds(0, 0, canvas.Width, canvas.Height);
            drawable.Draw(canvas);

            return bitmap;
        }

    }
}
