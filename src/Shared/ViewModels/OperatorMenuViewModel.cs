/*
 * Operator menu: shows the store's name, address and manager, and navigates to the main view, the
 * admin order list, the box status list and interventions. Each store field prefers a value set
 * through its setter, then the matching field of _store, then a fallback.
 */
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.Messenger;


using Acr.UserDialogs;
using Newtonsoft.Json;
using Cirrious.CrossCore.Core;

using System.Net.Http;

using System.Json;

using System.Net.Http.Headers;
using Newtonsoft.Json.Converters;

namespace Shared
{
    public class OperatorMenuViewModel : AdminMenuViewModel
    {

        Store _store;
        string _storeName;
        string _storeAddress;
        string _storeManager;

        public override async void Start()
        {
            base.Start();
            load();
        }

        private void load()
        {
        }

        public string StoreName
        {
            // Returns null when there is neither a set value nor a store name.
            get { return _storeName ?? _store?.name; }
            set
            {
                _storeName = value;
                RaisePropertyChanged(() => StoreName);
            }
        }

        public string StoreAddress
        {
            get {
                // Order of precedence: the value set through the setter, then the store's address,
                // then fixed English text that is not passed through LanguageUtils.
                if(_storeAddress != null) return _storeAddress;
                if(_store?.address != null)   return _store.address;
                return "Missing address";
            }
            set
            {
                _storeAddress = value;
                RaisePropertyChanged(() => StoreAddress);
            }
        }

        public string StoreManager
        {
            get {
                // Same order as StoreAddress, ending in its own fixed text.
                if(_storeManager != null) return _storeManager;
                if(_store?.managerName != null) return _store.managerName;
                return "Missing manager name";
                
            }
            set
            {
                _storeManager = value;
                RaisePropertyChanged(() => StoreManager);
            }
        }

        /// <summary>
        /// Each navigation method opens its screen through ShowViewModel with no parameters.
        /// </summary>
        public void navToMainView()
        {
            ShowViewModel<MainViewModel>();
        }

        public void navToAdminDashboard()
        {
            ShowViewModel<AdminOrderListViewModel>();
        }

        public void navToBoxStatus()
        {
            ShowViewModel<OperatorBoxListViewModel>();
        }

        public void navToInterventions()
        {
            ShowViewModel<OperatorInterventionViewModel>();
        }

        /// <summary>
        /// Overridden with no subscriptions.
        /// </summary>
        public override void SubscribeMessenger()
        { }
    }
}
