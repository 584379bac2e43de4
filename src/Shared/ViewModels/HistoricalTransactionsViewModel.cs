/*
 * Menu screen listing the user's past paid orders. Start sends a request keyed by the app user's
 * id, and the response replaces HistoricalOrders. A null or empty list triggers a no-orders popup.
 * Network errors from non-general-services URLs are turned into a single invoice-not-found popup,
 * and all other errors go to the base handler.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using com.mivalin.devices.api;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Shared
{
    public class HistoricalTransactionsViewModel : MenuViewModel
    {
        List<SmartOrder> _historicalOrders = new List<SmartOrder>();
        public override void Start()
        {
            // The returned task is not awaited, so Start continues while the request is still in
            // progress.
            getHistoricalOrders();
            if (AppManager.instance.activeOrder != null)
            {
                // Adding "" turns the long id into a string. OrderId stays unset when there is no
                // active order.
                OrderId = AppManager.instance.activeOrder.id + "";
            }
            base.Start();
        }
        public List<SmartOrder> HistoricalOrders
        {
            get
            {
                return _historicalOrders;
            }
            set
            {
                _historicalOrders = value;
                RaisePropertyChanged(() => HistoricalOrders);
            }
        }

        #region Network Requests
        public async Task<bool> getHistoricalOrders()
        {
            return await GeneralAsyncLoad(Configuration.getHistoricalPaidTransactionsFullURL(), AppManager.instance.appUser.id, ProcessResponse);
        }
        #endregion

        #region Network Responses

        private void ProcessResponse(byte[] byteContent, bool silent)
        {
            string responseAsString = System.Text.Encoding.UTF8.GetString(byteContent);
            HistoricalOrders = JsonConvert.DeserializeObject<List<SmartOrder>>(responseAsString);
            // The property may be set to null before this check, so the bound list can receive
            // null.
            if (HistoricalOrders == null || HistoricalOrders.Count == 0)
            {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(new NoHistoricalOrdersSmartException(), this);
            }
        }

        #endregion

        public override void BaseReportError(SmartException exception, String url, object obj, Action<byte[], bool> responseStreamHandler, bool silent = false)
        {
            // Only network failures on URLs that UrlExceptionContainsGeneralServices rejects are
            // handled here. Every other failure goes to the base handler.
            if (exception is NetworkSmartException
                && !UrlExceptionContainsGeneralServices(url)) 
            {
                ReportError(exception);
            }
            else
            {
                base.BaseReportError(exception, url, obj, responseStreamHandler, silent);
            }
        }

        public override void ReportError(SmartException exception)
        {
            // Always shows HistoryInvoiceNotFoundSmartException, whatever the passed exception
            // was.
            Mvx.Resolve<ISmartPopup>().PopupDisplayer(new HistoryInvoiceNotFoundSmartException(), this);
        }

        /// <summary>
        /// An empty override that does not call base, so this screen subscribes to nothing.
        /// </summary>
        public override void SubscribeMessenger()
        {
        }
    }
}
