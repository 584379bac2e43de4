/*
 * Shows the screen after a successful payment. When the user check passes, Start takes the active
 * order's id and begins loading that order's invoice bytes into Invoice, and the Exit command
 * opens the exit screen.
 */
using Cirrious.MvvmCross.ViewModels;
using System;
using System.Net.Http;

namespace Shared
{
    public class OkStatusViewModel : MenuViewModel
    {
        private byte[] _invoice;

        public override void Start()
        {
            // Nothing here, including base.Start, runs unless CheckAppUserIsActive returns true.
            if (CheckAppUserIsActive("OkStatusViewModel"))
            {
                _orderId = AppManager.instance.activeOrder.id.ToString();

                // The method is async void and is not awaited, so base.Start runs while the
                // download is still pending and processInvoiceResponse fills Invoice later.
                navigateToInvoiceViewAsync(_orderId);

                base.Start();
            }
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

        public async void navigateToInvoiceViewAsync(string orderId)
        {
            await GeneralAsyncLoad(Configuration.getInvoiceFullURL(orderId), processInvoiceResponse);
        }

        private void processInvoiceResponse(byte[] byteContent, bool silent)
        {
            Invoice = byteContent;
        }

        public override void SubscribeMessenger()
        {
            // disable base messenger
        }

        public IMvxCommand Exit
        {
            // Each read of Exit builds a new command object.
            get { return new MvxCommand(() =>
            {
                ShowViewModel<ExitAppViewModel>();
            }); }
        }
    }
}
