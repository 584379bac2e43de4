/*
 * Shares barcode handling among screens that scan carts and order-recovery codes. DidScanBarcode
 * dispatches on the barcode type. A cart barcode is sent to the server as a scan-cart request, and
 * the reply goes to the subclass's scanCartCallback. A recovery barcode asks for confirmation and
 * then runs the order recovery handler, but only when no order is active. After recovery, the
 * localization helper is told that a cart was scanned, but only if an active order exists by then.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;
using System.Json;
using com.mivalin.devices.api;
using Cirrious.MvvmCross.Views;

namespace Shared
{
    public abstract class ScanCartBaseViewModel : MenuViewModel
    {

        public override void SubscribeMessenger()
        {
        }

        private async Task didScanCart(SmartBarcode barcode)
        {
            // The config value must parse as a bool; true selects ADD_CART and false selects
            // REPLACE_CART.
            bool allowMultipleCarts = bool.Parse(AppConfiguration.Instance.GetConfigForKey(AppConfiguration.Instance.allowMultipleCartsKey));
            ScanCartAction scanCartAction = allowMultipleCarts ? ScanCartAction.ADD_CART : ScanCartAction.REPLACE_CART;
            ScanCartRequest scanCartRequest = new ScanCartRequest(barcode.Data, scanCartAction);
            // Failures go to ScanErrorResponse instead of the default error handling.
            await GeneralAsyncLoad(Configuration.getScanCartFullURL(), scanCartRequest, scanCartCallback, false, ScanErrorResponse);
        }


        public async Task DidScanBarcode(SmartBarcode barcode)
        {

            switch (barcode.BarcodeType)
            {
                case BarcodeType.MIVALIN_CART:
                    await didScanCart(barcode);
                    break;
                case BarcodeType.MIVALIN_USER_RECOVERY:
                    // Recovery is refused while an order is active, and the user sees an
                    // OrderLiveSmartException popup instead.
                    if (AppManager.instance.activeOrder == null)
                    {
                        askExcecuteOrderRecovery(barcode);
                    }
                    else
                    {
                        OrderLiveSmartException exception = new OrderLiveSmartException();
                        Mvx.Resolve<ISmartPopup>().PopupDisplayer(exception, this);
                    }
                    break;
                // Any other barcode type is ignored.
                default:
                    break;
            }
        }

        protected abstract void scanCartCallback(byte[] byteContent, bool silent);

        private void askExcecuteOrderRecovery(SmartBarcode barcode)
        {
            string okText = LanguageUtils.LocalizedString("okBtnUserRecovery");
            SmartException question = new UserOrderRecoveryConfirmSmartException();
            Mvx.Resolve<ISmartPopup>().ConfirmDisplayer((confirm) =>
                {
                    if (confirm)
                    {
                        long orderId;
                        // The TryParse result is not checked, so non-numeric barcode data leaves
                        // orderId at 0 and recovery still runs with 0.
                        Int64.TryParse(barcode.Data, out orderId);
                        executeOrderRecoveryActionHandler(orderId);
                    }
                }, question, this, okText);
        }

        private void executeOrderRecoveryActionHandler(long orderId)
        {
            IOrderRecoveryActionHandler handler = Mvx.Resolve<IOrderRecoveryActionHandler>();
            // The handler gets this view model, the order id from the barcode and the current
            // user's id before it is executed.
            handler.Initialize(this, orderId, AppManager.instance.appUser.id);
            actionHandlerExecuter.ExecuteAsync(handler, orderRecoveryCallback);
        }

        private void orderRecoveryCallback(String outcome)
        {
            // The outcome string is not read; only a non-null active order leads to the
            // DidScanCart call.
            if (AppManager.instance.activeOrder == null)
            {
                return;
            }
            ILocalizationUtil localizationUtil = Mvx.Resolve<ILocalizationUtil>();
            localizationUtil.DidScanCart();
        }
    }
}
