/*
 * Checkout summary page that mirrors the active order's totals into bindable string properties and
 * routes some server error codes to custom handling. Start runs the base setup and then
 * updateView, which copies price, gross price, item count, reduced price and order id in one
 * main-thread pass. Unapproved-intervention errors get a confirm dialog that leads to intervention
 * approval, and an admin-service-inactive warning can be accepted as a normal response.
 */
using Cirrious.CrossCore;
using System;
using System.Net.Http;

namespace Shared
{
    public class GoToCheckoutViewModel : MenuViewModel
    {
        private SmartOrder order;
        private string _reductedPrice { get; set; }
        public override void Start()
        {
            base.Start();
            load();
        }

        private void load()
        {
            updateView();
        }

        public void updateView()
        {
            // Nothing is refreshed when the user check fails; otherwise activeOrder must be
            // non-null, since it is read without a check.
            if (CheckAppUserIsActive("GoToCheckoutViewModel"))
            {
                InvokeOnMainThread(() =>
                {
                    order = AppManager.instance.activeOrder;
                    _price = AppManager.instance.activeOrder.totalPrice;
                    _totalGrossPrice = AppManager.instance.activeOrder.totalGrossPrice;
                    _count = AppManager.instance.activeOrder.totalItems;
                    _reductedPrice = Commons.GetReductedPrice();
                    _orderId = AppManager.instance.activeOrder.id.ToString();
                    // A single notification for all properties follows the field updates, so
                    // bindings never see a half-updated order.
                    this.RaiseAllPropertiesChanged();
                });
            }
        }

        public void goToVerify()
        {
            ShowViewModel<VerifyCartViewModel>();
        }
        public override void SubscribeMessenger()
        {
        }
        public string ReductedPrice
        {
            get { return _reductedPrice; }
            set
            {
                _reductedPrice = value;
                RaisePropertyChanged(() => ReductedPrice);
            }
        }
        private double _price;
        public string Price
        {
            // Rounded to two places and formatted with the current culture, e.g. 3.14159 shows as
            // 3.14; the setter parses with the current culture and throws on non-numeric text.
            get { return Math.Round(_price, 2).ToString(); }
            set
            {
                _price = Double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }
        protected double _totalGrossPrice;
        public string TotalGrossPrice
        {
            get { return Math.Round(_totalGrossPrice, 2).ToString(); }
            set
            {
                _totalGrossPrice = Double.Parse(value);
                RaisePropertyChanged(() => TotalGrossPrice);
            }
        }

        public override void ReportError(SmartException exception)
        {
            if (exception.code == SmartException.UnapprovedInterventionExcpetionCode)
            {
                // The OK button shows the goToIntervention text; only confirming leads on, and
                // cancelling just closes the dialog.
                Mvx.Resolve<ISmartPopup>().ConfirmDisplayer(confirm =>
                {
                    if (confirm)
                    {
                        GoToApproveIntervention();
                    }
                }, exception, this, LanguageUtils.LocalizedString("goToIntervention"));
                return;
            }
            base.ReportError(exception);
        }

        protected override bool ReportWarning(SmartException smartException, Action<byte[], bool> responseStreamHandler, Action<byte[], bool> errorStreamHandler, byte[] byteContent, bool silent)
        {
            // The additional attribute keyed by the code's text must hold a bool; when it is true,
            // the warning's body goes to the success handler and the warning counts as handled.
            if (smartException.code == SmartException.AdminServiceInactiveExceptionCode && (bool)AppManager.instance.GetObjectFromAdditionalAttributes("" + smartException.code))
            {
                responseStreamHandler(byteContent, silent);
                return true;
            }
            return base.ReportWarning(smartException, responseStreamHandler, errorStreamHandler, byteContent, silent);
        }

    }
}
