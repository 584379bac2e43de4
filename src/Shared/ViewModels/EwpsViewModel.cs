/*
 * Shows checkout totals for the active order and routes errors. Start runs the base start and then
 * load, which copies the active order's id, item count, price and gross price into fields on the
 * main thread, but only when CheckAppUserIsActive passes. Price and TotalGrossPrice give those
 * doubles back as strings rounded to two places. ReportError sends unapproved-intervention errors
 * to a confirm popup.
 */
using System;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;


namespace Shared
{
	public class EwpsViewModel : BaseCheckoutViewModel
	{
		private SmartOrder order;
        private double _price;
		protected double _totalGrossPrice;
        public override void Start()
        {
            base.Start();
            load();
        }

        private void load()
        {
            if(CheckAppUserIsActive("EwpsViewModel")){
                InvokeOnMainThread(() => {
                    order = AppManager.instance.activeOrder;
                    // The order is read several times from AppManager rather than from the local
                    // copy, so all fields come from the same activeOrder only if nothing replaces
                    // it during this block.
                    _orderId = AppManager.instance.activeOrder.id.ToString();
                    _count = AppManager.instance.activeOrder.totalItems;
                    _price = AppManager.instance.activeOrder.totalPrice;
					_totalGrossPrice = AppManager.instance.activeOrder.totalGrossPrice;
                    _totalItems = "Items: " + order.totalItems;
					// A single notification covers every bound property, because the backing
					// fields above were assigned directly and no setter raised its own change.
					RaiseAllPropertiesChanged();
                });
            }
        }
            

        public string Price
        {
            get 
            {
                // Rounds to two places before formatting with the current culture, e.g. 3.14159
                // gives "3.14".
                return (Math.Round(_price,2)).ToString(); 
            }
            set 
            {
                // double.Parse uses the current culture and throws on non-numeric text; the stored
                // value is rounded only when read.
                _price = double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }
        public string TotalGrossPrice
        {
            get
            {
                return (Math.Round(_totalGrossPrice, 2)).ToString();
            }
            set
            {
                _totalGrossPrice = double.Parse(value);
                RaisePropertyChanged(() => TotalGrossPrice);
            }
        }

        public override void ReportError(SmartException exception)
        {
            // Only the unapproved-intervention code gets the confirm dialog, where confirming
            // opens intervention approval and declining does nothing; every other code goes to the
            // base handler.
            if (exception.code == SmartException.UnapprovedInterventionExcpetionCode)
            {
                Mvx.Resolve<ISmartPopup>().ConfirmDisplayer((confirm) =>
                {
                    if (confirm)
                    {
                        GoToApproveIntervention();
                    }
                }, exception, this, LanguageUtils.LocalizedString("goToIntervention"));
            }
            else
            {
                base.ReportError(exception);
            }
        }

        public EwpsViewModel()
        {
        }
    }
}
