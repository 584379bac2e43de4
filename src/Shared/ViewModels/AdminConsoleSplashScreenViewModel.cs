/*
 * Admin version of the splash screen. It waits until loading is finished before opening admin
 * sign-in, and it replaces the network-failure prompt with a retry dialog that reopens this
 * screen.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using com.mivalin.devices.api;
using System;
using System.Threading;

namespace Shared
{
    public class AdminConsoleSplashScreenViewModel : SplashScreenViewModel
    {
        public void MoveForward()
        {
            // Blocks the calling thread, checking IsLoading every 100 ms, until loading has
            // finished.
            while (IsLoading)
            {
                System.Threading.Thread.Sleep(100);
            }
            ShowViewModel<AdminConsoleSignInViewModel>();
        }
        public override async void OperationCanceled()
        {
            // If the user confirms, a new instance of this screen is shown. Cancelling leaves the
            // current screen as it is.
            bool answer = await Acr.UserDialogs.UserDialogs.Instance.ConfirmAsync("בדוק את חיבור האינטרנט שלך", "בעיה בחיבור לרשת", "נסה שנית", "בטל");
            if (answer)
            {
                ShowViewModel<AdminConsoleSplashScreenViewModel>();
            }
  
        }
    }
}
