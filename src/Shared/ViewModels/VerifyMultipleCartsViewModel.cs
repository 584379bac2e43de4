/*
 * Screen model for verifying an order split over several carts. Start copies the cart count, price
 * and gross price from the active order on the main thread and refreshes all bindings. VerifyCart
 * asks the base class to verify the cart after those already validated. ReportWarning handles two
 * warning codes itself. An inactive admin service warning passes through as a normal response when
 * a stored flag for it is true. An order-not-yet-validated warning is treated as a response and
 * refreshes the validated-cart count.
 */
using System.Linq.Expressions;
using Cirrious.MvvmCross.ViewModels;
using System;

namespace Shared
{
    public class VerifyMultipleCartsViewModel: BaseVerifyCartViewModel
    {
        private int _numberOfCarts;
        private double _price;
        protected double _totalGrossPrice;

        public int NumberOfCarts
        {
            get => _numberOfCarts;
            set
            {
                _numberOfCarts = value;
                RaisePropertyChanged(() => NumberOfCarts);
            }
        }
        public string Price
        {
            // Rounds to two decimals and turns the result into a string by concatenation, so 12.3
            // shows as "12.3" with no trailing zero.
            get { return Math.Round(_price, 2) + "";}
            set
            {
                // double.Parse uses the current culture and throws on text that is not a number.
                _price = double.Parse(value);
                RaisePropertyChanged(() => Price);
            }
        }

        public string TotalGrossPrice
        {
            get { return Math.Round(_totalGrossPrice, 2) + ""; } 
            set { _totalGrossPrice = double.Parse(value); RaisePropertyChanged(() => TotalGrossPrice);}
        }        
        
        public override void Start()
        {
            base.Start();
            updateView();
        }
        
        private void updateView()
        {
            InvokeOnMainThread(() =>
            {
                // Fields are set directly and a single call raises change for all properties,
                // rather than one notification per setter.
                _numberOfCarts = AppManager.instance.activeOrder.carts.Count;
                _price = AppManager.instance.activeOrder.totalPrice;
                _totalGrossPrice = AppManager.instance.activeOrder.totalGrossPrice;
                RaiseAllPropertiesChanged();
            });
        }

        public IMvxCommand VerifyCart
        {
            get
            {
                // A new command is created on every read.
                return new MvxCommand(verifyCart);
            }
        }

        public void verifyCart()
        {
            // The cart to verify is one past the validated count, so with 2 carts validated this
            // verifies cart 3.
            GoVerifyCart(false, scanWaveModelInspector.CartsValidated + 1);
        }
        
        protected override bool ReportWarning(SmartException smartException, Action<byte[], bool> responseStreamHandler, Action<byte[], bool> errorStreamHandler, byte[] byteContent, bool silent)
        {
            bool retValue = false;
            if (smartException.code == SmartException.AdminServiceInactiveExceptionCode)
            {
                // The attribute stored under the code's string form must be a bool for this cast.
                var warningAlreadyShown = (bool) AppManager.instance.GetObjectFromAdditionalAttributes(smartException.code + "");
                if (warningAlreadyShown)
                {
                    // The warning's bytes go to the normal response handler, and true marks the
                    // warning as handled here.
                    responseStreamHandler(byteContent, silent);
                    retValue = true;
                }
                else retValue = base.ReportWarning(smartException, responseStreamHandler, errorStreamHandler, byteContent, silent);
            }   else if (smartException.code == SmartException.OrderNotYetValidated)
            {
                orderNotYetValidated = true;
                responseStreamHandler(byteContent, silent);
                // The count is read after the response handler has run. The setter ignores counts
                // at or above the active order's cart count.
                scanWaveModelInspector.CartsValidated =
                    AppManager.instance.activeOrder.validation.currentValidation.validationData.Count;
                retValue = true;
            }
            else retValue = base.ReportWarning(smartException, responseStreamHandler, errorStreamHandler, byteContent, silent);
            // True means this override or the base class has handled the warning.
            return retValue;
        }
        
        public override void SubscribeMessenger()
        {
            
        }

    }
}
