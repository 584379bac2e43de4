/*
 * Menu screen that identifies a customer from a scanned card. ScanCustomer sends the barcode data
 * to the scan-customer URL. On success it records that a card was scanned, stores the returned
 * order and its app user, then opens the main screen if there is an order or the cart-scan screen
 * if there is none. Errors show as popups, and an admin-service-inactive warning is handled as a
 * success when a matching flag is set in the additional attributes.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using com.mivalin.devices.api;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Shared
{
    public class ScanCustomerViewModel : MenuViewModel
    {
        string memberId = null;

        public override void Start()
        {
            base.Start();
        }

        public async Task<bool> ScanCustomer(SmartBarcode barcode)
        {
            // Stores the raw barcode data before the request is sent.
            memberId = barcode.Data;
            ScanCustomerRequest request = new ScanCustomerRequest(barcode.Data);
            // ScanErrorResponse is passed as the error handler for this request, and false is
            // passed in the silent position.
            return await GeneralAsyncLoad(Configuration.getScanCustomerFullURL(), request, ProcessResponse, false, ScanErrorResponse);

        }

        #region Network Responses

        private void ProcessResponse(byte[] byteContent, bool silent)
        {
            string responseAsString = System.Text.Encoding.UTF8.GetString(byteContent);
            // The flag is recorded before the JSON is parsed, so it is set as soon as any success
            // response arrives.
            AppManager.instance.AddObjectToAdditionalAttributes(AppManager.DidScanCustomerCardKey, true);
            OrderResponse orderResponse = JsonConvert.DeserializeObject<OrderResponse>(responseAsString);

            AppManager.instance.activeOrder = orderResponse.order;
            // Uses the user attached to the returned order. If there is no order or user, the
            // current app user is kept.
            AppUser appUser = orderResponse.order?.appUser ?? AppManager.instance.appUser;
            AppManager.instance.appUser = appUser;
            // No active order means the customer must scan a cart first. Otherwise the customer
            // goes straight to the main screen.
            if (AppManager.instance.activeOrder == null)
            {
                ShowViewModel<ScanCartViewModel>();
            }
            else
            {
                ShowViewModel<MainViewModel>();
            }
        }
        #endregion


        public override void ReportError(SmartException exception)
        {
            Mvx.Resolve<ISmartPopup>().PopupDisplayer(exception, this);
        }


        public IMvxCommand Exit
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ShowViewModel<ExitAppViewModel>();
                });
            }
        }

        public ICommand BackCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    Close(this);
                }
                                );
            }
        }

        public override void SubscribeMessenger()
        {
        }

        protected override bool ReportWarning(SmartException smartException, Action<byte[], bool> responseStreamHandler, Action<byte[], bool> errorStreamHandler, byte[] byteContent, bool silent)
        {
            // The attribute is looked up under the exception code converted to a string. For
            // example, code 12 is read under key "12".
            if (smartException.code == SmartException.AdminServiceInactiveExceptionCode && (bool)AppManager.instance.GetObjectFromAdditionalAttributes(smartException.code + ""))
            {
                // Passes the warning body to the success handler and returns true, so the base
                // warning logic is skipped.
                responseStreamHandler.Invoke(byteContent, silent);

                return true;
            }
            return base.ReportWarning(smartException, responseStreamHandler, errorStreamHandler, byteContent, silent);
        }

    }
}
