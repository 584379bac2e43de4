/*
 * Submits a scanned wave barcode for one cart of an order and reports how far cart scanning has
 * got. ExecuteAsync posts the order id, barcode and cart number. The callback stores the returned
 * order as active and sets the validated-cart count from the order's current validation data. It
 * then picks an outcome by comparing the cart number with the order's cart count.
 */
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Newtonsoft.Json;

namespace Shared
{
    public class ScanWaveActionHandler : IScanWaveActionHandler
    {
        private BaseViewModel viewModel;
        private long orderId;
        private string waveBarcode;
        private int cartNumber;
        private bool silent;
        private IScanWaveModelInspector scanWaveModelInspector;
        private string outCome;

        public void Initialize(BaseViewModel viewModel, long orderId, string waveBarcode, int cartNumber, bool silent = false)
        {
            this.viewModel = viewModel;
            this.orderId = orderId;
            this.waveBarcode = waveBarcode;
            this.cartNumber = cartNumber;
            this.silent = silent;
            this.scanWaveModelInspector = Mvx.Resolve<IScanWaveModelInspector>();
        }

        public async Task<string> ExecuteAsync()
        {
            var request = new ScanWaveRequest(orderId, waveBarcode, cartNumber);
            await Mvx.Resolve<IAsyncLoader>().GeneralAsyncLoad(viewModel, Configuration.getScanWaveEndpoint(), request, CallBack, silent);
            return outCome;
        }

        private void CallBack(byte[] byteContent, bool isSilent)
        {
            var responseContent = System.Text.Encoding.UTF8.GetString(byteContent);
            OrderResponse orderResponse = JsonConvert.DeserializeObject<OrderResponse>(responseContent);
            var order = orderResponse.order;
            // The order must be stored before CartsValidated, because that setter reads the active
            // order's carts.
            scanWaveModelInspector.Order = order;
            // The setter drops counts at or above the cart count. For a 3-cart order, 3 validation
            // entries leave the previous count in place.
            scanWaveModelInspector.CartsValidated = order.validation.currentValidation.validationData.Count;
            GenerateOutCome(orderResponse.order);
        }

        /// <summary>
        /// For an order with 3 carts: cartNumber 1 gives ScanWaveFirst, 2 gives ScanWaveInProgress,
        /// and 3 or more gives ScanWaveDone. A cartNumber of 0 gives ScanWaveInProgress.
        /// </summary>
        private void GenerateOutCome(SmartOrder order)
        {
            if(order.carts.Count > cartNumber)
            {
                if(cartNumber == 1)
                {
                    outCome = ActionHandlerOutCome.ScanWaveFirst;
                }
                else
                {
                    outCome = ActionHandlerOutCome.ScanWaveInProgress;
                }
            }
            else
            {
                outCome = ActionHandlerOutCome.ScanWaveDone;
            }
        }
    }

    /// <summary>
    /// Request body for a wave scan, holding the order id, the scanned barcode and the cart number
    /// being scanned.
    /// </summary>
    public class ScanWaveRequest
    {
        public long orderId {get; set; }
        public string scannedBarcode { get; set; }
        public int cartNumber { get; set; }
        public ScanWaveRequest(long orderId, string scannedBarcode, int cartNumber)
        {
            this.orderId = orderId;
            this.scannedBarcode = scannedBarcode;
            this.cartNumber = cartNumber;
        }

    }
}
