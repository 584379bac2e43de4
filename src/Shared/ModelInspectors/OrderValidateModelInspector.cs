using Cirrious.MvvmCross.ViewModels;

namespace Shared
{
    /// <summary>
    /// Bindable view of the app's active order. Setting Order writes the shared AppManager field
    /// and raises a change notification. Other inspectors share that field, so their writes change
    /// what this property returns.
    /// </summary>
    public class OrderValidateModelInspector : MvxNotifyPropertyChanged, IOrderValidateModelInspector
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
                RaisePropertyChanged(() => Order);
            }
        }
    }
}
