/*
 * Fetches the order headers for a store, a cart barcode or both, sorts them and hands them to the
 * shared order-list inspector. Initialize must run before ExecuteAsync, because it stores the
 * request inputs and resolves the inspector. ExecuteAsync builds the lookup request and awaits the
 * async loader, which delivers the response bytes to CallBack. It then returns the outcome string
 * that CallBack left in outCome. If the callback never runs, the returned outcome is whatever an
 * earlier run stored, or null on the first run.
 */
using System.Threading.Tasks;
using System.Text;
using Cirrious.CrossCore;
using Newtonsoft.Json;
using System.Collections.Generic;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Widget;
using Cirrious.MvvmCross.Binding.ExtensionMethods;

namespace Shared
{
    public class OrderListActionHandler : IOrderListActionHandler
    {
        private BaseViewModel viewModel;
        private long? storeId;
        private string cartBarcode;
        private bool silent;
        private IOrderListModelInspector orderListModelInspector;
        private string outCome;

        public void Initialize(BaseViewModel viewModel, long? storeId,string cartBarcode,bool silent = false)
        {
            this.viewModel = viewModel;
            this.storeId = storeId;
            this.cartBarcode = cartBarcode;
            this.silent = silent;
            orderListModelInspector = Mvx.Resolve<IOrderListModelInspector>();
        }

        public async Task<string> ExecuteAsync()
        {
            var orderHeaderLookup = new OrderLookupRequest();
            // Each field is set only when a value is present, so a missing store id or an empty
            // barcode leaves the request's default in place.
            if(storeId != null) orderHeaderLookup.storeId = storeId.Value;
            if (!string.IsNullOrEmpty(cartBarcode))orderHeaderLookup.cartBarcode = cartBarcode;

            await Mvx.Resolve<IAsyncLoader>().GeneralAsyncLoad(viewModel, Configuration.getOrderHeaderFullUrl(), orderHeaderLookup, CallBack, silent);
            return outCome;
        }

        private void CallBack (byte[] byteContent, bool isSilent)
        {
            // The body is decoded as UTF-8 JSON. List.Sort uses the default comparer of
            // OrderHeaderType, so that type must be comparable or the sort throws.
            string response = Encoding.UTF8.GetString(byteContent);
            OrderHeaderResponse orderResponse = JsonConvert.DeserializeObject<OrderHeaderResponse> (response);
            List<OrderHeaderType> orderHeaderList =  orderResponse.orders;
            orderHeaderList.Sort ();
            // Setting Orders makes the inspector reapply its stored status and text filters to the
            // new list.
            orderListModelInspector.Orders = orderHeaderList;
            GenerateOutCome(orderHeaderList);
        }

        private void GenerateOutCome(List<OrderHeaderType> orders)
        {
            // The outcome does not depend on the orders received; any list, including an empty
            // one, yields GetOrderListOk.
            outCome = ActionHandlerOutCome.GetOrderListOk;
        }
    }
}
