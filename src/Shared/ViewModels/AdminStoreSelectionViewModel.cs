/*
 * Lets an admin pick one of the operator's stores. It loads the store activities through an action
 * handler, filters them by name as the search text changes, and records the chosen store in the
 * shared selected-store inspector before opening the order list. When the handler reports a single
 * store, the choice is skipped and the first activity is selected automatically.
 */
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using Acr.UserDialogs;
using Cirrious.CrossCore;
using com.mivalin.devices.api;
using Newtonsoft.Json;
using System.Net.Http;
using System.Json;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace Shared
{
    public class AdminStoreSelectionViewModel : AdminMenuViewModel
    {
        private ISelectedStoreActivityModelInspector selectedStoreActivityModelInspector;
        
        public IStoreActivityModelInspector storeActivityModelInspector { get; private set; }
        

        public override void Start()
        {
            base.Start();
            storeActivityModelInspector = Mvx.Resolve<IStoreActivityModelInspector>();
            selectedStoreActivityModelInspector = Mvx.Resolve<ISelectedStoreActivityModelInspector>();
            load();
        }

        private void load()
        {
            ExcecuteGetStoreActivetiesCommandHandler(false);
        }

        /// <summary>
        /// The request is made for the logged-in operator's id, and GoAdminOrderListViewModel
        /// receives the resulting outcome.
        /// </summary>
        private void ExcecuteGetStoreActivetiesCommandHandler(bool silent)
        {
            var cmd = Mvx.Resolve<IGetStoreActivetiesActionHandler>();
            cmd.Initialize(AppManager.instance.settings.Operator.id,this,silent);
            actionHandlerExecuter.ExecuteAsync(cmd,GoAdminOrderListViewModel);
        }

        public void Refresh()
        {
            ExcecuteGetStoreActivetiesCommandHandler(true);
        }
        
        #region Bindable Methods

        /// <summary>
        /// The setter forwards the text to the name filter. The getter always returns an empty
        /// string.
        /// </summary>
        public string SearchString
        {
            set => storeActivityModelInspector.Filter(value);
            get => "";
        }

        /// <summary>
        /// Each read creates a new command, which passes the tapped StoreActivity to storeSelected.
        /// </summary>
        public virtual IMvxCommand StoreSelectedCommand
        {
            get { return new MvxCommand<StoreActivity>(storeActivity => { storeSelected(storeActivity); }); }
        }
        #endregion

        #region private methods

        /// <summary>
        /// The shared inspector is filled before navigating, because AdminOrderListViewModel reads
        /// the store id and name from it.
        /// </summary>
        private void storeSelected(StoreActivity storeActivity)
        {
            selectedStoreActivityModelInspector.StoreName = storeActivity.store.name;
            selectedStoreActivityModelInspector.StoreId = storeActivity.store.id;
            selectedStoreActivityModelInspector.IsOrderingInActive = storeActivity.store.isOrderingInactive;
            ShowViewModel<AdminOrderListViewModel>();
        }
        
        /// <summary>
        /// Any outcome other than GetStoreActivitySingleStore leaves the user on this screen. For a
        /// single store, the first entry of the full list is selected, not the filtered one.
        /// </summary>
        public void GoAdminOrderListViewModel(string outcome)
        {
            if (outcome != ActionHandlerOutCome.GetStoreActivitySingleStore) return;

            var mycomponent = Mvx.Resolve<IStoreActivityModelInspector>();
            StoreActivity selectedStoreActivity =  mycomponent.StoreActivities[0];
            storeSelected(selectedStoreActivity);
        }
        

        #endregion


        public override void SubscribeMessenger()
        {
            
        }
    }
}
