/*
 * Bindable view of the active order plus a count of carts already validated. The order lives in
 * the shared AppManager field, so any inspector writing it changes what this one reads.
 */
using Cirrious.MvvmCross.ViewModels;

namespace Shared
{
    public class ScanWaveModelInspector : MvxNotifyPropertyChanged, IScanWaveModelInspector
    {
        private int _cartsValidated;
        public SmartOrder Order
        {
            get
            {
                return AppManager.instance.activeOrder;
            }
            set
            {
                AppManager.instance.activeOrder = value;
                RaisePropertyChanged(() => Order);
            }
        }
        public int CartsValidated {
            get => _cartsValidated;
            set
            {
                // Needs an active order with carts. Counts at or above the cart count are ignored,
                // so for 4 carts the stored value stays at most 3.
                if (value >= AppManager.instance.activeOrder.carts.Count) return;
                _cartsValidated = value;
                RaisePropertyChanged(() => CartsValidated);
            }
        }
    }
}
