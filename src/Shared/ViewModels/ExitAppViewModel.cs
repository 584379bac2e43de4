/*
 * Exit screen view model whose one action opens settings.
 */
using Cirrious.MvvmCross.ViewModels;
using Acr.UserDialogs;

namespace Shared
{
    public class ExitAppViewModel : BaseViewModel
    {
        public override async void Start()
        {
            base.Start();
        }

        /// <summary>
        /// A new command is built on each get; the setter discards values.
        /// </summary>
        public IMvxCommand GoSettings
        {
            set { }
            get
            {
                return new MvxCommand(() =>
                {
                    ShowViewModel<SettingsViewModel>();
                });
            }
        }
    }
}
