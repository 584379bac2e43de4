/*
 * Adapts delegates to IClickListener so adapters can pass lambdas as row callbacks. One
 * constructor sets the click action and an optional long-click action; the other sets only the
 * checked-change action. Each interface method does nothing when its delegate is unset.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;

namespace com.mivalin.android.core
{
    public class ClickListener : IClickListener
    {
        Action<View, int> onClick;
        Action onLongClick;
        Action<View, int, bool> onCheckedChange;

        public ClickListener(Action<View, int> onClick, Action onLongClick = null)
        {
            this.onClick = onClick;
            this.onLongClick = onLongClick;
        }

        public ClickListener(Action<View, int, bool> onCheckedChange)
        {
            this.onCheckedChange = onCheckedChange;
        }

        void IClickListener.OnClick(View view, int position)
        {
            if (onClick != null)
                onClick(view, position);
        }

        void IClickListener.OnLongClick(View view, int position)
        {
            // The long-click action takes no arguments, so view and position are dropped.
            if (onLongClick != null)
                onLongClick();
        }

        void IClickListener.OnCheckedChange(View view, int position, bool isChecked)
        {
            if (onCheckedChange != null)
                onCheckedChange(view, position, isChecked);
        }
    }
}
