/*
 * Lets a screen choose whether the top bar's back and menu separators show.
 */
using Android.Views;

namespace com.mivalin.android.core
{
    public interface ITopNavBarView
    {
        ViewStates GetBackSeparatorViewStates();
        ViewStates GetMenuSeparatorViewStates();
    }
}
