/*
 * Intervention screen for the active order: shows its id and total price, and can return to the
 * main view.
 */
using System;
using Cirrious.MvvmCross.ViewModels;

namespace Shared
{
    public class InterventionViewModel : BaseCheckoutViewModel
    {
        SmartOrder order;
        double _price;

        public override async void Start()
        {
            base.Start();
            load();
        }

        /// <summary>
        /// Reads AppManager.instance.activeOrder on the main thread, so it must be set before
        /// Start. _orderId belongs to the base class and is refreshed by RaiseAllPropertiesChanged.
        /// </summary>
        private void load()
        {
            InvokeOnMainThread(() =>
            {
                order = AppManager.instance.activeOrder;
                _price = AppManager.instance.activeOrder.totalPrice;
                _orderId = order.id.ToString();
                RaiseAllPropertiesChanged();
            });
        }

        public string Price
        {
            // Rounds to two decimals for display, so 12.3456 shows "12.35". The setter parses with
            // the current culture and throws on non-numeric text.
            get { return Math.Round(_price, 2) + ""; }
            set
            {
                _price = Double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }

        public IMvxCommand GoMainView
        {
            set { }

            get
            {
                return new MvxCommand(() =>
                {
                    ShowViewModel<MainViewModel>();
                });
            }
        }
    }
}
