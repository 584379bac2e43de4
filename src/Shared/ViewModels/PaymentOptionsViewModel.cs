/*
 * Shows the payment options of the active order's store together with its total price. Start loads
 * both from AppManager before calling the base Start, and choosing an option hands it to
 * PaymentOptionsManager for navigation.
 */
using System;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Localization;
using Cirrious.MvvmCross.ViewModels;
using System.Collections.ObjectModel;
using Cirrious.MvvmCross.Views;
using System.Windows.Input;

namespace Shared
{
    public class PaymentOptionsViewModel : MenuViewModel
    {
        protected ObservableCollection<PaymentOption> _paymentOptions = new ObservableCollection<PaymentOption>();
        private double _price = 0;
        public override void Start()
        {
            load();
            base.Start();
        }
        /// <summary>
        /// Overridden empty, so this screen registers no messenger subscriptions through this hook.
        /// </summary>
        public override void SubscribeMessenger()
        {
        }
        private void load()
        {
            PaymentOptions = AppManager.instance.activeOrder.store.PaymentOptions;
            _price = AppManager.instance.activeOrder.totalPrice;
        }

        public ObservableCollection<PaymentOption> PaymentOptions
        {
            get
            {
                return _paymentOptions;
            }
            set
            {
                _paymentOptions = value;
                // With exactly one option, the choice is made at once and no change is raised; a
                // store offering only Cashier goes straight to the POS payment screen. Zero or
                // several options are raised for display.
                if (_paymentOptions.Count == 1)
                {
                    var payment = PaymentOptions[0];
                    PaymentSelectedCommand.Execute(payment);
                }
                else
                {
                    RaisePropertyChanged(() => PaymentOptions);
                }
            }
        }

        public string Price
        {
            get
            {
                // Rounded to two decimals and converted without a format, so 7.5 shows as "7.5",
                // not "7.50".
                return Math.Round(_price, 2) + "";
            }
            set
            {
                _price = Double.Parse(value);
                // The setter also writes the parsed value back to the active order's totalPrice.
                AppManager.instance.activeOrder.totalPrice = _price;
                RaisePropertyChanged(() => Price);
            }
        }

        public virtual IMvxCommand PaymentSelectedCommand
        {
            get { return new MvxCommand<PaymentOption>((payment) => 
            {
                PaymentOptionsManager.HandlePaymentOption(payment);
            }); }
            set { }
        }
    }
}
