/*
 * Holds an order's invoice as raw bytes for a view to bind to. It loads the invoice from one of
 * two server URLs through GeneralAsyncLoad, and processInvoiceResponse assigns the result to
 * Invoice so a change notification fires. The order id comes from Init or the OrderId setter and
 * is kept in a static field, so every instance reads the last id that any instance set.
 * BaseReportError intercepts network failures: it marks the view model offline and shows a popup
 * whose result opens the transaction history. Any other error goes to the base handling.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Cirrious.CrossCore;

namespace Shared
{
    public class InvoiceViewModel : BaseViewModel
    {
        /// <summary>
        /// Static, so a value set through one instance is seen by all of them.
        /// </summary>
        private static string _orderId;
        public bool isOffline;
        private byte[] _invoice;

        public void Init(string orderId)
        {
            // A null id is ignored, so the id stored earlier stays in place.
            if (orderId != null)
            {
                _orderId = orderId;
            }
        }

        public override void Start()
        {
            base.Start();
        }

        public byte[] Invoice
        {
            get
            {
                return _invoice;
            }
            set
            {
                _invoice = value;
                RaisePropertyChanged(() => Invoice);
            }
        }

        public string OrderId
        {
            get
            {
                return _orderId;
            }
            set
            {
                _orderId = value;
                RaisePropertyChanged(() => OrderId);
            }
        }

        public async Task navigateToInvoiceViewAsync(string orderId)
        {
            await GeneralAsyncLoad(Configuration.getInvoiceFullURL(orderId), processInvoiceResponse);
        }

        private void processInvoiceResponse(byte[] byteContent, bool silent)
        {
            Invoice = byteContent;
        }

        public override void BaseReportError(SmartException exception, string url, object obj,
            Action<byte[], bool> responseStreamHandler, bool silent = false)
        {
            // Only NetworkSmartException takes this branch; every other exception type falls
            // through to the base class.
            if (exception is NetworkSmartException)
            {
                isOffline = true;
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(new HistoryInvoiceOfflineSmartException(), this,
                    result => { ShowViewModel<HistoricalTransactionsViewModel>(); });
            }
            else
            {
                base.BaseReportError(exception, url, obj, responseStreamHandler, silent);
            }
        }

        public override void ReportError(SmartException exception)
        {
            Mvx.Resolve<ISmartPopup>().PopupDisplayer(exception, this, null);
        }

        public async Task ShowInvoice(bool isChecked)
        {
            // True loads the full invoice URL for the stored id, false loads the metro invoice;
            // both paths end in processInvoiceResponse replacing Invoice.
            if (isChecked)
            {
                await navigateToInvoiceViewAsync(_orderId);
            }
            else
            {
                await showMetroInvoice();
            }
        }
        
        public async Task showMetroInvoice()
        {
            await GeneralAsyncLoad(Configuration.getMetroInvoiceForOrder(_orderId), processInvoiceResponse);
        }
    }
}
