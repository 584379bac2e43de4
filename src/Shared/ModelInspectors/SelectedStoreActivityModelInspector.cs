/*
 * Holds the store chosen on the admin store selection screen: its name, id and ordering-inactive
 * flag. Each setter raises a change notification. AdminOrderListViewModel reads StoreId from here
 * to build its order request and StoreName for its title.
 */
using System.Linq.Expressions;
using Cirrious.MvvmCross.ViewModels;
using Java.Lang.Reflect;

namespace Shared
{
    public class SelectedStoreActivityModelInspector : MvxNotifyPropertyChanged, ISelectedStoreActivityModelInspector
    {
        private string _storeName;

        public string StoreName
        {
            get => _storeName;
            set
            {
                _storeName = value;
                RaisePropertyChanged(() => StoreName);
            }
        }
        
        private long _storeId;

        /// <summary>
        /// The value is 0 until a store is selected, and it is sent as the store id of the order
        /// lookup.
        /// </summary>
        public long StoreId
        {
            get => _storeId;
            set
            {
                _storeId = value;
                RaisePropertyChanged(() => StoreId);
            }
        }
        
        private bool _isOrderingInActive;

        public bool IsOrderingInActive
        {
            get => _isOrderingInActive;
            set
            {
                _isOrderingInActive = value;
                RaisePropertyChanged(() => IsOrderingInActive);
            }
        }
    }
}
