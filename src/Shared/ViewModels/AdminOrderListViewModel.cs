/*
 * Drives the admin order list for the selected store, optionally narrowed to a scanned cart
 * barcode. Start resolves the shared inspectors, starts the order request without awaiting it,
 * builds the status filters and clears the search. The orders arrive later through the inspector,
 * which then reapplies those filters. Selecting an active order takes it over through the hijack
 * URL and stores it as the app's active order. Selecting any other order loads it through the
 * get-order action handler. Both paths open AdminOrderTabViewModel.
 */
using System;
using System.Collections.Generic;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using Acr.UserDialogs;
using Cirrious.CrossCore;
using com.mivalin.devices.api;
using Newtonsoft.Json;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Json;
using System.Runtime.CompilerServices;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content.Res;
using Android.Support.V7.Widget;
using Android.Widget;

namespace Shared
{
    public class AdminOrderListViewModel : AdminMenuViewModel
    {
        public ISelectedStoreActivityModelInspector selectedStoreActivityModelInspector;
        public IOrderListModelInspector orderListModelInspector { get; private set; }
        private string cartBarcode;
        
        public List<OrderFilter> orderFilters { get; private set; }
        /// <summary>
        /// The setter forwards the text to the inspector's id filter. The getter always returns an
        /// empty string, so the bound field is never filled from here.
        /// </summary>
        public string SearchString
        {
            set => orderListModelInspector.Filter(value);
            get => "";
        }

        /// <summary>
        /// The store name is shown only when the operator has more than one store activity. With a
        /// single store, this returns an empty string.
        /// </summary>
        public string StoreName
        {
            get
            {
                var storeActivityModelInspector = Mvx.Resolve<IStoreActivityModelInspector>();
                return storeActivityModelInspector.StoreActivities.Count > 1
                    ? selectedStoreActivityModelInspector.StoreName : "";
            }
        }

        /// <summary>
        /// This receives the "cartBarcode" value that AdminScanCartViewModel passes when
        /// navigating. When the screen is opened from store selection, no barcode is passed.
        /// </summary>
        public void Init(string cartBarcode)
        {
            this.cartBarcode = cartBarcode;
        }
        
        public override void Start()
        {
            base.Start();
            orderListModelInspector = Mvx.Resolve<IOrderListModelInspector>();
            selectedStoreActivityModelInspector = Mvx.Resolve<ISelectedStoreActivityModelInspector>();
            load();
        }

        /// <summary>
        /// The request is not awaited, so the filters and the empty search are set up before any
        /// orders arrive. When the response sets Orders, the inspector reapplies them.
        /// </summary>
        private void load()
        {
            ExcecuteGetOrderListActionHandler(false);
            InitializeOrderFilters();
            // This resets the inspector's text filter. If the previous text was longer, the list
            // is first rebuilt from the status filters.
            SearchString = "";
            UpdateView();
        }

        /// <summary>
        /// Repeats the lookup silently with the same store and barcode.
        /// </summary>
        public void Refresh()
        {
            ExcecuteGetOrderListActionHandler(true);
        }

        private void UpdateView()
        {
            InvokeOnMainThread(() =>
            {
            });
        }

        private void ExcecuteGetOrderListActionHandler(bool silent)
        {
            var cmd = Mvx.Resolve<IOrderListActionHandler>();
            // StoreId is a long, so the long? parameter always has a value. The store id is
            // therefore always sent, even when it is 0.
            cmd.Initialize(this, selectedStoreActivityModelInspector.StoreId, cartBarcode, silent);
            actionHandlerExecuter.ExecuteAsync(cmd, null);
        }

        public void GoScanCart()
        {
            ShowViewModel<AdminScanCartViewModel>();
        }
        
        /// <summary>
        /// Adds All plus seven specific statuses, none of them checked, so the first filter pass
        /// shows every order.
        /// </summary>
        private void InitializeOrderFilters()
        {
            orderFilters = new List<OrderFilter>();
            orderFilters.Add(new OrderFilter() { Status = OrderFilterStatus.All });
            orderFilters.Add(new OrderFilter() { Status = OrderFilterStatus.PendingApproval });
            orderFilters.Add(new OrderFilter() { Status = OrderFilterStatus.FailedValidation });
            orderFilters.Add(new OrderFilter() { Status = OrderFilterStatus.InProgress });
            orderFilters.Add(new OrderFilter() { Status = OrderFilterStatus.Validated });
            orderFilters.Add(new OrderFilter() { Status = OrderFilterStatus.PendingPayment });
            orderFilters.Add(new OrderFilter() { Status = OrderFilterStatus.Paid });
            orderFilters.Add(new OrderFilter() { Status = OrderFilterStatus.Cancelled });
            orderListModelInspector.Filter(orderFilters);
        }

        /// <summary>
        /// The order is kept in a field, and an active order is taken over using the logged-in
        /// operator's id. The method is async void, so callers cannot await the hijack request.
        /// </summary>
        public async void orderSelected(OrderHeaderType order)
        {
            var adminEmployeeId = AppManager.instance.settings.Operator.id;
            this.order = order;
            if (order.isActive)
            {
                await showHijackOrder(order, adminEmployeeId);
            }
            else
            {
                showOrderView(order);
            }
        }
        
        #region Error Handling
        
        OrderHeaderType order;

        /// <summary>
        /// An order-pushed error is shown in a popup with no follow-up action; every other error
        /// goes to the base handling.
        /// </summary>
        public override void ReportError(SmartException exception)
        {
            if (exception.code == SmartException.OrderPushedExcpetionCode)
            {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(exception, this, null);
            }
            else
            {
                base.ReportError(exception);
            }
        }

        /// <summary>
        /// If the user confirms, the alert dialog shows a recovery barcode for this order's id.
        /// </summary>
        private void showOrderRecoveryPopup(OrderHeaderType order)
        {
            string btnReload = LanguageUtils.LocalizedString("okBtnReload");
            var e = new AdminOrderRecoveryConfirmSmartException();
            Mvx.Resolve<ISmartPopup>().ConfirmDisplayer( confirm => {
                if (confirm) {
                    ISmartAlertDialog mySmartAlertComponent = Mvx.Resolve<ISmartAlertDialog>();
                    mySmartAlertComponent.ShowBarcodeForOrderRecovery(order.id, new OrderRecoverySmartException());
                }
            }, e, this,btnReload);
        }

        #endregion

        #region show order popup

        /// <summary>
        /// The hijack URL is built from the admin id and the order id, and
        /// processHijackOrderResponse handles the response body.
        /// </summary>
        private async Task showHijackOrder(OrderHeaderType order, long adminId)
        {
            await GeneralAsyncLoad(Configuration.getHijackOrderFullURL(adminId,order.id), processHijackOrderResponse);
        }

        /// <summary>
        /// The order is loaded with silent set to false. getOrderCallback navigates only when the
        /// outcome is GetOrderComplete.
        /// </summary>
        private void showOrderView(OrderHeaderType order)
        {
            var cmd = Mvx.Resolve<IGetOrderActionHandler>();
            cmd.Initialize(this, order.id, false);
            actionHandlerExecuter.ExecuteAsync(cmd, getOrderCallback);
        }

        private void getOrderCallback(string outcome)
        {
            if (outcome == ActionHandlerOutCome.GetOrderComplete)
            {
                ShowViewModel<AdminOrderTabViewModel>();
            }
        }
        

        /// <summary>
        /// The deserialized order becomes the app-wide active order before the order tab screen
        /// opens.
        /// </summary>
        private void processHijackOrderResponse(byte[] byteContent, bool silent)
        {
            string response = Encoding.UTF8.GetString(byteContent);
            SmartOrder smartOrder = JsonConvert.DeserializeObject<SmartOrder>(response);

            AppManager.instance.activeOrder = smartOrder;
            ShowViewModel<AdminOrderTabViewModel>();
        }
        #endregion

        public override void SubscribeMessenger()
        {
            
        }
    }
}
