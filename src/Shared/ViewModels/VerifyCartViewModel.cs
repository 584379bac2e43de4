/*
 * Concrete cart verification screen. On start, if the app user is active, it copies the active
 * order's id, item count and price into view fields on the main thread and starts a silent
 * verification of cart 1. Errors and timeouts show a popup; closing it clears BoxId and opens
 * checkout. It also handles the admin-service-inactive and order-not-yet-validated warnings.
 */
using System;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using Acr.UserDialogs;
using System.Json;

namespace Shared
{
    public class VerifyCartViewModel : BaseVerifyCartViewModel
    {

        /// <summary>
        /// This becomes true when any error passes through BaseReportError.
        /// </summary>
        public bool Finished = false;
        private double _price;

        public override void Start()
        {
            base.Start();
            load();
        }

        private void load()
        {
            // When the check fails, nothing is loaded and no verification starts.
            if (CheckAppUserIsActive("VerifyCartViewModel"))
            {
                // UpdateView is posted to the main thread, while verification starts right away
                // without waiting for it.
                InvokeOnMainThread(UpdateView);
                GoVerifyCart(true);
            }
        }

        private void UpdateView()
        {
            _orderId = AppManager.instance.activeOrder.id.ToString();
            _count = AppManager.instance.activeOrder.totalItems;
            _price = AppManager.instance.activeOrder.totalPrice;
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// The price is rounded to two decimals and formatted with the current culture, so 3.14159
        /// shows as "3.14". The setter uses double.Parse, which throws on text that is not a
        /// number.
        /// </summary>
        public string Price
        {
            get => Math.Round(_price, 2) + "";
            set
            {
                _price = double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }
        

        public override void BaseReportError(SmartException exception, String url, object obj, Action<byte[],bool> responseStreamHandler, bool silent = false)
        {
            Finished = true;
            base.BaseReportError(exception, url, obj, responseStreamHandler, silent);
        }

        /// <summary>
        /// Every error goes to the popup, not to the base handling.
        /// </summary>
        public override void ReportError(SmartException exception)
        {
            showErrorWithMessage(exception);
        }

        private void showErrorWithMessage(SmartException exception)
        {
            // Closing the popup clears BoxId before checkout opens.
            Mvx.Resolve<ISmartPopup>().PopupDisplayer(exception, this, _ =>
            {
                AppManager.instance.BoxId = null;
                ShowViewModel<GoToCheckoutViewModel>();
            });
        }

        public override void OperationCanceled()
        {
            showErrorWithMessage(new TimeOutSmartException());
        }
        
        protected override bool ReportWarning(SmartException smartException, Action<byte[], bool> responseStreamHandler, Action<byte[], bool> errorStreamHandler, byte[] byteContent, bool silent)
        {
            // The admin-service-inactive warning counts as handled only when the additional
            // attribute stored under that code's text is true. In that case the body goes to the
            // normal response handler.
            if (smartException.code == SmartException.AdminServiceInactiveExceptionCode && (bool)AppManager.instance.GetObjectFromAdditionalAttributes(smartException.code.ToString()))
            {
                responseStreamHandler(byteContent, silent);
                return true;
            }
            else if (smartException.code == SmartException.OrderNotYetValidated)
            {
                // The flag is set and the body is processed first, and only then does the
                // multiple-carts verification screen open.
                orderNotYetValidated = true;
                responseStreamHandler(byteContent, silent);
                ShowViewModel<VerifyMultipleCartsViewModel>();
                return true;
            }
            return base.ReportWarning(smartException, responseStreamHandler, errorStreamHandler, byteContent, silent);

        }

        public override void SubscribeMessenger()
        {
            
        }
    }
}
