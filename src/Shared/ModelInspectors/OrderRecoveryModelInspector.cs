/*
 * Exposes the app's active order as Order, reading and writing the shared AppManager field without
 * raising change notifications.
 */
using Cirrious.MvvmCross.ViewModels;

namespace Shared
{
    public class OrderRecoveryModelInspector : IOrderRecoveryModelInspector
    {
        public SmartOrder Order
        {
            get
            {
                return AppManager.instance.activeOrder;
            }
            set
            {
                AppManager.instance.activeOrder = value;
            }
        }
    }
}
