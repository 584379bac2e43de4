/*
 * Cart-scanning page that shows the active order's price and handles the scan-cart server response
 * and errors. Start refreshes the view before base.Start, and scanCartCallback replaces
 * AppManager's active order with the one in the response. Errors here are shown as SmartPopup
 * dialogs tied to this view model, so they follow its OkPressedOnSmartPopup gate.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using Newtonsoft.Json;
using System;
using System.Text;
using System.Windows.Input;

namespace Shared
{
    public class ScanCartViewModel : ScanCartBaseViewModel
    {

        private string _reductedPrice { get; set; }
        public override void Start()
        {
            updateView();
            base.Start();
        }
        public void updateView()
        {
            InvokeOnMainThread(() =>
            {
                SmartOrder order = AppManager.instance.activeOrder;
                if (order != null)
                {
                    _orderId = order.id.ToString();
                }
                // A null active order shows a price of 0 and keeps the previous order id.
                _price = order == null ? 0 : order.totalPrice;
                _reductedPrice = Commons.GetReductedPrice();
                this.RaiseAllPropertiesChanged();
            });
             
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
            get { return Math.Round( _price,2).ToString(); }
            set 
            { 
                _price = Double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }

        protected override void scanCartCallback(byte[] byteContent, bool silent)
        {
            var result = Encoding.UTF8.GetString(byteContent);
            // Locking on this instance keeps the order replacement and the localization notice
            // together when callbacks overlap.
            lock (this)
            {
                // The body is UTF-8 JSON of an OrderResponse, and its order replaces activeOrder
                // as it is, even when that order is null.
                OrderResponse orderResponse = JsonConvert.DeserializeObject<OrderResponse>(result);
                AppManager.instance.activeOrder = orderResponse.order;
                Mvx.Resolve<ILocalizationUtil>().DidScanCart();
            }
        }




        public override void BaseReportError(SmartException exception, string url, object obj, Action<byte[], bool> responseStreamHandler, bool silent = false)
        {
            // Network failures on URLs outside the general services are shown as a timeout popup
            // instead of the original error.
            if (exception is NetworkSmartException && !UrlExceptionContainsGeneralServices(url))
            {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(new TimeOutSmartException(), this, null);
                return;
            }
            else if (exception.code == SmartException.UnapprovedInterventionExcpetionCode)
            {
                // Confirming goes to intervention approval; cancelling only closes the dialog.
                Mvx.Resolve<ISmartPopup>().ConfirmDisplayer(confirm =>
                {
                    if (confirm)
                    {
                        GoToApproveIntervention();
                    }
                }, exception, this, LanguageUtils.LocalizedString("goToIntervention"));
                return;
            }
            base.BaseReportError(exception, url, obj, responseStreamHandler, silent);
        }

        public override void ReportError(SmartException exception)
        {
            // Every error goes to the popup, without calling the base handling.
            Mvx.Resolve<ISmartPopup>().PopupDisplayer(exception, this, null);
        }

        public string Back
        {
            // Reading returns an empty string; setting any value, even the same one, navigates to
            // MainViewModel.
            get
            {
                return "";
            }
            set
            {
                ShowViewModel<MainViewModel>();
            }

        }

        public IMvxCommand Exit
        {
            // Each read builds a new command that opens ExitAppViewModel.
            get
            {
                return new MvxCommand(() => ShowViewModel<ExitAppViewModel>());
            }
        }

        public ICommand BackCommand
        {
            get
            {
                return new MvxCommand(() => Close(this));
            }
        }

        protected override bool ReportWarning(SmartException smartException, Action<byte[], bool> responseStreamHandler, Action<byte[], bool> errorStreamHandler, byte[] byteContent, bool silent)
        {
            // Same rule as on the checkout page: a true bool attribute stored under the code's
            // text turns the admin-service-inactive warning into a normal response.
            if (smartException.code == SmartException.AdminServiceInactiveExceptionCode && (bool)AppManager.instance.GetObjectFromAdditionalAttributes("" + smartException.code))
            {
                responseStreamHandler(byteContent, silent);
                return true;
            }
            return base.ReportWarning(smartException,responseStreamHandler, errorStreamHandler, byteContent, silent);
        }
    }
}
