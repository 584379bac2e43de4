/*
 * Drives the admin order tab's dots menu. Start fills the menu with rescan, push and swap-device
 * entries. Each click is gated by the active order's filter status before it acts. Rescan opens
 * the admin order screen and push runs the push command. Swap device asks for confirmation and
 * then shows an order-recovery barcode for the active order's id.
 */
using System.Collections.Generic;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;

namespace Shared
{
    public class AdminOrderTabViewModel : AdminMenuViewModel
    {
        /// <summary>
        /// Null until Start runs.
        /// </summary>
        public List<DotsMenuComponnent> menuComponnents;
         public override void Start()
        {
            base.Start();
            menuComponnents = new List<DotsMenuComponnent>
            {
                DotsMenuComponnent.Rescan, 
                DotsMenuComponnent.Push,
                DotsMenuComponnent.SwapDevice
            };
        }
        
        /// <summary>
        /// FailedValidation, InProgress and PendingApproval allow every entry. Validated allows all
        /// but Rescan. Cancelled allows only SwapDevice, and Paid and PendingPayment allow none.
        /// For example, an Expired order maps to Cancelled, so only SwapDevice acts. The active
        /// order is read on each call.
        /// </summary>
        public bool ShouldDoAction(DotsMenuComponnent component)
        {
            var order = AppManager.instance.activeOrder;
            var status = new OrderHeaderType(order).GetFilterStatus();
            switch (status)
            {
                case OrderFilterStatus.FailedValidation:
                case OrderFilterStatus.InProgress:
                case OrderFilterStatus.PendingApproval:
                    return true;
                case OrderFilterStatus.Validated:
                    if (Equals(DotsMenuComponnent.Rescan, component))
                    {
                        return false;
                    }
                    return true;
                case OrderFilterStatus.Cancelled:
                    return Equals(DotsMenuComponnent.SwapDevice, component);
                case OrderFilterStatus.Paid:
                case OrderFilterStatus.PendingPayment:
                    return false;
            }
            return false;
        }
        
        public void MenuComponnentClicked(DotsMenuComponnent componnent)
        {
            // A click on an entry the current status disallows does nothing.
            if (!ShouldDoAction(componnent)) return;
            switch (componnent)
            {
                case DotsMenuComponnent.Rescan:
                    ShowViewModel<AdminOrderViewModel>();
                    break;
                case DotsMenuComponnent.Push:
                    PushOrderToPos.Execute();
                    break;
                case DotsMenuComponnent.SwapDevice:
                    showOrderRecovery();
                    break;
            }
        }
        
        private void showOrderRecovery()
        {
            var confirmText = LanguageUtils.LocalizedString("okBtnReload");

            var smartException = new AdminOrderRecoveryConfirmSmartException();

            var order = AppManager.instance.activeOrder;

            // HandleAction receives the user's answer to the confirmation popup.
            Mvx.Resolve<ISmartPopup>().ConfirmDisplayer(HandleAction, smartException, this, confirmText);
        }

        private void HandleAction(bool confirm)
        {
            // Declining leaves everything as it was.
            if (!confirm) return;
            
            var order = AppManager.instance.activeOrder;

            // The active order is read again at confirmation time, so the barcode uses whichever
            // order is active then.
            Mvx.Resolve<ISmartAlertDialog>().ShowBarcodeForOrderRecovery(order.id, new OrderRecoverySmartException());
        }

        public override void SubscribeMessenger()
        {
        }
    }
}
