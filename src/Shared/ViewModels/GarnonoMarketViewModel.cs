/*
 * Market screen view model that only navigates to the exit screen.
 */
using Cirrious.MvvmCross.ViewModels;

namespace Shared
{
    public class GarnonoMarketViewModel : BaseViewModel
    {
        public void GoExit()
        {
            ShowViewModel<ExitAppViewModel>();
        }
    }
}
