/*
 * Adapts an Action to SwipeRefreshLayout's refresh listener; every pull-to-refresh gesture invokes
 * the action, which must not be null.
 */
using System;
using Android.Support.V4.Widget;

namespace com.mivalin.android.core
{
    public class PullToRefreshListener : Java.Lang.Object, SwipeRefreshLayout.IOnRefreshListener
    {
        private Action refresh;

        public PullToRefreshListener(Action refresh) : base()
        {
            this.refresh = refresh;
        }

        public void OnRefresh()
        {
            refresh();
        }
    }
}
