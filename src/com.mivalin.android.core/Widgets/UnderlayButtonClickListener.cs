/*
 * Wraps an Action<int> as an underlay button listener; onClick passes the row position through and
 * does nothing when the action is null.
 */
using System;

namespace com.mivalin.android.core
{
    public class UnderlayButtonClickListener : IUnderlayButtonClickListener
    {
        private Action<int> click;

        public UnderlayButtonClickListener(Action<int> click)
        {
            this.click = click;
        }

        public void onClick(int pos)
        {
            if(click != null)
            {
                click(pos);
            }
        }
    }
}
