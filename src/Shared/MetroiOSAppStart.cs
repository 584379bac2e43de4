/*
 * Starts the app by navigating to the splash screen view model whenever MvvmCross calls Start,
 * ignoring any hint.
 */
using Cirrious.MvvmCross.ViewModels;

namespace Shared
{
    public class MetroiOSAppStart
        : MvxNavigatingObject, IMvxAppStart
    {
        #region IMvxAppStart implementation
        public void Start(object hint = null)
        {
            ShowViewModel<SplashScreenViewModel>();
        }
        #endregion
    }
}
