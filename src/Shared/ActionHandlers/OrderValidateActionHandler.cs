/*
 * Validates an order against a scanned barcode. On success, the callback stores the returned order
 * as active via the inspector and sets OrderValidateSuccess. On error, a second request releases
 * the order for the current app user. That request's response clears app attributes and
 * configuration and shows the splash screen.
 */
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Newtonsoft.Json;

namespace Shared
{
    /// <summary>
    /// Request body pairing the order id with the scanned barcode.
    /// </summary>
    public class OrderValidateRequest
    {
        public long orderId { get; set; }
        public string scannedBarcode { get; set; }
        public OrderValidateRequest(long orderId, string scannedBarcode)
        {
            this.orderId = orderId;
            this.scannedBarcode = scannedBarcode;
        }
    }

    public class OrderValidateActionHandler : IOrderValidateActionHandler
    {
        private BaseViewModel viewModel;
        private long orderId;
        private string waveBarcode;
        private bool silent;
        private IOrderValidateModelInspector orderValidateModelInspector;
        private string outCome;

        public void Initialize(BaseViewModel viewModel, long orderId, string waveBarcode, bool silent)
        {
            this.viewModel = viewModel;
            this.orderId = orderId;
            this.waveBarcode = waveBarcode;
            this.silent = silent;
            this.orderValidateModelInspector = Mvx.Resolve<IOrderValidateModelInspector>();
        }

        public async Task<string> ExecuteAsync()
        {
            var request = new OrderValidateRequest(orderId, waveBarcode);
            // ErrorCallback never sets outCome, so on the error path ExecuteAsync returns the
            // field's earlier value.
            await Mvx.Resolve<IAsyncLoader>().GeneralAsyncLoad(viewModel, Configuration.getOrderValidateEndpoint(), request, CallBack, silent, ErrorCallback);
            return outCome;
        }

        private void CallBack(byte[] byteContent, bool isSilent)
        {
            var responseContent = System.Text.Encoding.UTF8.GetString(byteContent);
            OrderResponse orderResponse = JsonConvert.DeserializeObject<OrderResponse>(responseContent);
            orderValidateModelInspector.Order = orderResponse.order;
            GenerateOutCome(orderResponse.order);
        }

        /// <summary>
        /// Being async void, this returns to the loader at its first await, so the reset can finish
        /// after ExecuteAsync has returned.
        /// </summary>
        private async void ErrorCallback(byte[] byteContent, bool isSilent)
        {
            await viewModel.GeneralAsyncLoad(Configuration.getReleaseOrderFullURL(), AppManager.instance.appUser.id, ProcessResetOrderResponse);
        }

        /// <summary>
        /// Attributes and configuration are cleared before the splash screen is shown.
        /// </summary>
        private  void ProcessResetOrderResponse(byte[] byteContent, bool isSilent)
        {
            AppManager.instance.CleanAdditionalAttributes();
            AppConfiguration.Instance.CleanConfigurations();
            Mvx.Resolve<IReleaseOrder>().ShowSplashScreen();
        }

        /// <summary>
        /// The order argument is not read, so any successful response gives OrderValidateSuccess.
        /// </summary>
        private void GenerateOutCome(SmartOrder order)
        {
            outCome = ActionHandlerOutCome.OrderValidateSuccess;
        }
    }
}
