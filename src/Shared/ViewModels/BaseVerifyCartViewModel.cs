/*
 * Runs cart verification as a chain of action handlers. The scan wave handler runs first; on
 * ScanWaveDone the order validate handler runs; on OrderValidateSuccess the active order is
 * checked for item errors. With no errors, moveForeward routes to payment or to the missing-item
 * screens. With errors, ShowBasketCalculationErrorPopup is raised for the view. Each step reads
 * AppManager.instance.activeOrder and BoxId, so both must be set before GoVerifyCart is called.
 */
using System;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using Acr.UserDialogs;
using System.Json;

namespace Shared
{
    public class BaseVerifyCartViewModel : MenuViewModel
    {
        public IScanWaveModelInspector scanWaveModelInspector { get; private set; }
        public IOrderValidateModelInspector orderValidateModelInspector { get; private set; }
        /// <summary>
        /// The order-pushed warning clears this flag, and subclasses can set it.
        /// </summary>
        protected bool orderNotYetValidated = false;

        public override void Start()
        {
            base.Start();
            scanWaveModelInspector = Mvx.Resolve<IScanWaveModelInspector>();
            orderValidateModelInspector = Mvx.Resolve<IOrderValidateModelInspector>();
        }

        private bool _showBasketCalculationErrorPopup;

        public bool ShowBasketCalculationErrorPopup
        {
            get => _showBasketCalculationErrorPopup;
            set
            {
                _showBasketCalculationErrorPopup = value; 
                RaisePropertyChanged(() => ShowBasketCalculationErrorPopup);
            }
        }

        /// <summary>
        /// cartNumber defaults to 1 and is passed to the scan wave handler.
        /// </summary>
        protected void GoVerifyCart(bool silent,int cartNumber = 1)
        {
            ExcecuteScanWaveActionHandler(silent,cartNumber);
        }

        private void ExcecuteScanWaveActionHandler(bool silent,int cartNumber = 1)
        {
            var cmd = Mvx.Resolve<IScanWaveActionHandler>();
            cmd.Initialize(this, AppManager.instance.activeOrder.id, AppManager.instance.BoxId, cartNumber, silent);
            actionHandlerExecuter.ExecuteAsync(cmd, ExcecuteOrderValidateActionHandler);
        }

        private void ExcecuteOrderValidateActionHandler(string outcome)
        {
            // Any outcome other than ScanWaveDone ends the chain here.
            if (outcome != ActionHandlerOutCome.ScanWaveDone) return;
            var cmd = Mvx.Resolve<IOrderValidateActionHandler>();
            // Validation always runs silently.
            cmd.Initialize(this, AppManager.instance.activeOrder.id, AppManager.instance.BoxId, true);
            actionHandlerExecuter.ExecuteAsync(cmd, checkErrors);

        }

        private void checkErrors(string outcome)
        {
            if (outcome != ActionHandlerOutCome.OrderValidateSuccess) return;
            SmartOrder order = AppManager.instance.activeOrder;

            // A null list and an empty list both count as having no item errors.
            if (order.itemErrors == null || order.itemErrors.Count == 0)
            {
                moveForeward();
            }
            else
            {
                ShowBasketCalculationErrorPopup = true;
            }
        }

        /// <summary>
        /// A pushed order or a successful last validation goes to payment. Exactly one payment
        /// option is handled directly; zero or several options open the payment options screen.
        /// Otherwise, a non-empty possibleMissingItems list opens EwpsAndGuessViewModel and any
        /// other case opens EwpsViewModel. For example, a pushed order with two options opens
        /// PaymentOptionsViewModel.
        /// </summary>
        public void moveForeward()
        {
            var order = AppManager.instance.activeOrder;
            if (order.pushed || order.validation.lastValidation.isSuccessfull)
            {
                if (AppManager.instance.activeOrder.store.PaymentOptions.Count == 1)
                {
                    PaymentOptionsManager.HandlePaymentOption(AppManager.instance.activeOrder.store.PaymentOptions[0]);
                }
                else
                {
                    ShowViewModel<PaymentOptionsViewModel>();
                }
            }
            else if (order.validation.lastValidation.possibleMissingItems != null && order.validation.lastValidation.possibleMissingItems.Count > 0)
            {
                ShowViewModel<EwpsAndGuessViewModel>();
            }
            else
            {
                ShowViewModel<EwpsViewModel>();
            }
        }
        
        /// <summary>
        /// An order-pushed warning is treated as success: the flag is cleared, the body goes to the
        /// normal response handler and true marks the warning as handled. Other codes go to the
        /// base handling.
        /// </summary>
        protected override bool ReportWarning(SmartException smartException, Action<byte[], bool> responseStreamHandler, Action<byte[], bool> errorStreamHandler, byte[] byteContent, bool silent)
        {
            if (smartException.code == SmartException.OrderPushedExcpetionCode)
            {
                orderNotYetValidated = false;
                responseStreamHandler(byteContent, silent);
                return true;
            }
            return base.ReportWarning(smartException, responseStreamHandler, errorStreamHandler, byteContent, silent);
        }

        public override void SubscribeMessenger()
        {
            
        }
    }

}
