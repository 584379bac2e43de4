/*
 * setNavBar looks views up by id, so the layout must be set first; AdminStoreSelectionView and
 * EwpsView call it right after SetContentView.
 */
using Android.Views;
using Cirrious.CrossCore;

namespace com.mivalin.android.core
{
    public abstract partial class BaseView<TViewModel>
    {
        // The top bar every screen includes: its separators as the device's ITopNavBarView says, and its back arrow.
        protected virtual void setNavBar()
        {
            ITopNavBarView navBar = Mvx.Resolve<ITopNavBarView>();
            View menuSeparator = FindViewById<View>(Resource.Id.separatorMenu);
            View backSeparator = FindViewById<View>(Resource.Id.separatorBack);
            View backLayout = FindViewById<View>(Resource.Id.backLayout);

            // Each part is optional: a layout that lacks a view gets null from FindViewById, and
            // that part is skipped.
            if (menuSeparator != null)
            {
                menuSeparator.Visibility = navBar.GetMenuSeparatorViewStates();
            }

            if (backSeparator != null)
            {
                backSeparator.Visibility = navBar.GetBackSeparatorViewStates();
            }

            if (backLayout != null)
            {
                // The arrow calls OnBackPressed, so screens that override it, such as EwpsView,
                // keep their own back behavior.
                backLayout.SetOnClickListener(new ButtonOnClickListener(OnBackPressed));
            }
        }
    }
}
