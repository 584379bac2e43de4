/*
 * Implements ITopNavBarView so that both nav bar separators are always hidden (Gone).
 */
using Android.Views;

namespace com.mivalin.android.core
{
    public class DefaultTopNavBar : ITopNavBarView
    {
        public ViewStates GetBackSeparatorViewStates()
        {
            return ViewStates.Gone;
        }

        public ViewStates GetMenuSeparatorViewStates()
        {
            return ViewStates.Gone;
        }
    }
}
