/*
 * Keeps a LinearLayout square: after normal measuring, the height is replaced by the measured
 * width. For example, a width of 300 px yields 300 by 300 whatever height was requested. Children
 * are still measured against the original height spec.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace com.mivalin.android.core
{
    public class Ratio1on1LinearLayout : LinearLayout
    {
        public Ratio1on1LinearLayout(Context context) : base(context)
        {
        }
        public Ratio1on1LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
        public Ratio1on1LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// The Xamarin runtime uses this constructor when wrapping an existing Java instance.
        /// </summary>
        protected Ratio1on1LinearLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            int width = MeasuredWidth;
            int height = MeasuredHeight;
            SetMeasuredDimension(width, width);
        }
    }
}
