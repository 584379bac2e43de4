/*
 * Requests recovery of an order for a user and makes the returned order the app's active order
 * through the resolved inspector. Initialize stores the inputs and resolves the inspector.
 * ExecuteAsync then posts an OrderRecoveryRequest and returns the outcome set by the callback.
 */
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Newtonsoft.Json;

namespace Shared
{
    public class OrderRecoveryActionHandler : IOrderRecoveryActionHandler
    {
        private BaseViewModel viewModel;
        private long orderId;
        private long appUserId;
        private bool silent;
        private IOrderRecoveryModelInspector orderRecoveryModelInspector;
        private string outcome;

        public void Initialize(BaseViewModel viewModel, long orderId, long appUserId, bool silent = false)
        {
            this.viewModel = viewModel;
            this.orderId = orderId;
            this.appUserId = appUserId;
            this.silent = silent;
            // The inspector is resolved here rather than in ExecuteAsync, so Initialize must come
            // first or the callback has no inspector to write to.
            orderRecoveryModelInspector = Mvx.Resolve<IOrderRecoveryModelInspector>();
        }

        public async Task<string> ExecuteAsync()
        {
            var request = new OrderRecoveryRequest(orderId, appUserId);
            await Mvx.Resolve<IAsyncLoader>().GeneralAsyncLoad(viewModel, Configuration.getOrderRecoveryFullURL(), request, callback, silent);
            return outcome;
        }

        private void callback(byte[] byteContent, bool isSilent)
        {
            var responseContent = System.Text.Encoding.UTF8.GetString(byteContent);
            OrderRecoveryResponse orderRecoveryResponse = JsonConvert.DeserializeObject<OrderRecoveryResponse>(responseContent);
            // The order is passed on without checks, so whatever the response holds becomes the
            // active order.
            var order = orderRecoveryResponse.order;
            orderRecoveryModelInspector.Order = order;
            generateOutcome();
        }

        /// <summary>
        /// Recovery has a single outcome, OrderRecoveryComplete, once the callback runs.
        /// </summary>
        private void generateOutcome()
        {
            outcome = ActionHandlerOutCome.OrderRecoveryComplete;
        }
    }
}
