/*
 * Charges the active order to the card the user saved earlier. payTransaction builds payment
 * arguments from the stored token, expiry and subscriber reference, with no card number, expiry or
 * CVV, and makes one authorize-and-debit call. HandleResponse reads the reply in three ways. A
 * null reply is shown as offline. A success code records the payment on the server and then opens
 * the OK screen. Any other code opens the error screen with a message looked up from that code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using Shared.MivaLin.Model;
using Cirrious.CrossCore.IoC;
using Newtonsoft.Json;

namespace Shared
{
    public class SavedPaymentUserViewModel : MenuViewModel
    {
        private static readonly string successCode = "00000";

        public override void Start()
        {
            base.Start();
            // base.Start runs first, and OrderId is set only when the user check passes.
            if (CheckAppUserIsActive("SavedPaymentUserViewModel"))
            {
                // Concatenating with "" turns the numeric id into a string for OrderId.
                OrderId = AppManager.instance.activeOrder.id + "";
            }
        }

        public void payTransaction()
        {
            // The amount is sent in cents, and Convert.ToInt64 rounds any fractional result to the
            // nearest whole number, so a total of 12.34 becomes 1234.
            long priceInCents = Convert.ToInt64(AppManager.instance.activeOrder.totalPrice * 100);
            IDictionary<string, string> additionalParamaters = new Dictionary<string, string>();
            PaymentData paymentData = AppManager.instance.appUser.paymentData;
            additionalParamaters.Add("PORTEUR", paymentData.token);
            additionalParamaters.Add("DATEVAL", paymentData.tokenExpiry);
            additionalParamaters.Add("REFABONNE", paymentData.subscriberId);
            // The card fields are null and captureBuyer is false; the saved token, expiry and
            // subscriber reference travel only in the additional parameters.
            MobilePaymentArgs transactionParamaters = new MobilePaymentArgs(null, null, null, priceInCents.ToString(),
                false, LanguageUtils.LocalizedString("mPaymentCurrency"),
                AppManager.instance.activeOrder.id.ToString(), additionalParamaters);

            IMobilePaymentService paymentService = Mvx.Resolve<IMobilePaymentService>();
            string response =
                paymentService.AuthorizationAndDebitSubscriber(
                    transactionParamaters); // Authorize and DebitSubscriber
            HandleResponse(response);
        }

        public override void SubscribeMessenger()
        {
            // disable base messenger
        }

        private async void HandleResponse(string response)
        {
            IMvxViewDispatcher viewDispatcher = Mvx.Resolve<IMvxViewDispatcher>();
            // A null reply is shown as the offline checkout message, and unlike the 3-D Secure
            // flow, no registerSubscriberSuccess value is passed.
            if (response == null)
            {
                string errorText = LanguageUtils.LocalizedString("checkoutOfflineMode");
                MvxViewModelRequest errorStatusRequest = MvxViewModelRequest<ErrorStatusViewModel>.GetDefaultRequest();
                errorStatusRequest.ParameterValues = new Dictionary<string, string>();
                errorStatusRequest.ParameterValues.Add("errorText", errorText);
                viewDispatcher.ShowViewModel(errorStatusRequest);
                return;
            }

            IReadOnlyDictionary<string, string> responseValues;
            try
            {
                // The reply may be JSON or a query string; a JsonReaderException switches to
                // query-string parsing.
                responseValues = JsonConvert.DeserializeObject<Dictionary<string, string>>(response);
            }
            catch (JsonReaderException)
            {
                responseValues = UriUtils.ParseQueryString(response);
            }

            if (successCode.Equals(responseValues["CODEREPONSE"]))
            {
                SmartOrder activeOrder = AppManager.instance.activeOrder;
                MivaLin.Model.Payment payment = new MivaLin.Model.Payment(
                    activeOrder.id,
                    responseValues["NUMTRANS"],
                    responseValues["PORTEUR"],
                    activeOrder.totalPrice
                );

                // Awaited, so the payment is recorded before the OK screen is requested.
                await GeneralAsyncLoad(Configuration.getPayOrderFullUrl(), payment);

                ShowViewModel<OkStatusViewModel>();
            }
            else
            {
                HandleErrorResponse(viewDispatcher, responseValues);
            }
        }

        private void HandleErrorResponse(IMvxViewDispatcher viewDispatcher,
            IReadOnlyDictionary<string, string> responseValues)
        {
            string responseCode = responseValues["CODEREPONSE"];
            string errorMessage;
            try
            {
                // The message key is "c" plus the gateway code, and any SystemException from the
                // lookup falls back to the internal error text.
                errorMessage = LanguageUtils.LocalizedString("c" + responseCode);
            }
            catch (SystemException)
            {
                errorMessage = LanguageUtils.LocalizedString("internalError");
            }

            MvxViewModelRequest errorStatusRequest = MvxViewModelRequest<ErrorStatusViewModel>.GetDefaultRequest();
            errorStatusRequest.ParameterValues = new Dictionary<string, string>();
            errorStatusRequest.ParameterValues.Add("errorText", errorMessage);
            viewDispatcher.ShowViewModel(errorStatusRequest);
        }
    }
}
