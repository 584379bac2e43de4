/*
 * Consumes every touch event by returning true, so the attached view's own touch handling never
 * runs.
 */
using Android.Views;
using Java.Lang;

namespace com.mivalin.android.core
{
    public class WebViewOnTouchListener : Object, View.IOnTouchListener
    {
        public bool OnTouch(View v, MotionEvent e)
        {
            return true;
        }
    }
}
