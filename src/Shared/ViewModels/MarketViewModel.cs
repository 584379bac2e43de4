/*
 * Market screen view model that only navigates to the exit screen.
 */
using Cirrious.MvvmCross.ViewModels;
using Acr.UserDialogs;

namespace Shared
{
    public class MarketViewModel : BaseViewModel
    {
        public void GoExit()
        {
            ShowViewModel<ExitAppViewModel>();
        }
    }
}
