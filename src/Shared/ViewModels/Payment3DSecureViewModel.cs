/*
 * Completes a card payment after the 3-D Secure step. Init supplies the session, HTML, card
 * details, amount and a capture-buyer flag as strings, and payTransaction is then called with the
 * 3-D Secure token. When the flag is true, the card is registered as a subscriber, its token is
 * saved on the server and the subscriber is debited; otherwise a single authorize-and-capture
 * runs. HandleResponse parses the gateway reply and on success records the payment for the active
 * order and opens the OK screen; otherwise it opens the error screen, passing whether registration
 * succeeded.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using Newtonsoft.Json;
using Shared.MivaLin.Model;

namespace Shared
{
    public class Payment3DSecureViewModel : BaseViewModel
    {
        /// <summary>
        /// Value of CODEREPONSE that every check in this class treats as success.
        /// </summary>
        private static readonly string successCode = "00000";
        private string _sessionId;
        private string _html;
        private string _captureBuyer;
        private string _cardNo;
        private string _cardExpiry;
        private string _cardCvv;
        private string _amount;

        /// <summary>
        /// Set only after registration succeeds and the token save has completed; both error paths
        /// pass it to the error screen.
        /// </summary>
        private bool registerSubscriberSuccess;

        public void Init(string sessionId, string html, string captureBuyer, string cardNo, string cardExpiry,
            string cardCvv, string amount)
        {
            _sessionId = sessionId;
            _html = html;
            _captureBuyer = captureBuyer;
            _cardNo = cardNo;
            _cardExpiry = cardExpiry;
            _cardCvv = cardCvv;
            _amount = amount;
        }

        public string SessionId
        {
            get { return _sessionId; }
            set
            {
                _sessionId = value;
                RaisePropertyChanged(() => SessionId);
            }
        }

        public string Html
        {
            get { return _html; }
            set
            {
                _html = value;
                RaisePropertyChanged(() => Html);
            }
        }

        public string CaptureBuyer
        {
            get { return _captureBuyer; }
            set
            {
                _captureBuyer = value;
                RaisePropertyChanged(() => CaptureBuyer);
            }
        }

        public string CardNumber
        {
            get { return _cardNo; }
            set
            {
                _cardNo = value;
                RaisePropertyChanged(() => CardNumber);
            }
        }

        public string CardExpiry
        {
            get { return _cardExpiry; }
            set
            {
                _cardExpiry = value;
                RaisePropertyChanged(() => CardExpiry);
            }
        }

        public string CardCVV
        {
            get { return _cardCvv; }
            set
            {
                _cardCvv = value;
                RaisePropertyChanged(() => CardCVV);
            }
        }

        public string Amount
        {
            get { return _amount; }
            set
            {
                _amount = value;
                RaisePropertyChanged(() => Amount);
            }
        }

        public async void payTransaction(string dddSecureToken)
        {
            IMobilePaymentService paymentService = Mvx.Resolve<IMobilePaymentService>();
            string response;
            // bool.Parse accepts only "true" or "false" (in any case, with surrounding spaces
            // allowed); any other value, including null, throws before any payment call is made.
            bool captureBuyer = bool.Parse(_captureBuyer);
            IDictionary<string, string> additionalParamaters = new Dictionary<string, string>();
            // The subscriber reference is the user's uuid with a random number from 1 to
            // int.MaxValue - 1 appended as text; for example, uuid "ab" and 42 give "ab42".
            string subscriberId = AppManager.instance.appUser.uuid + new Random().Next(1, int.MaxValue);
            additionalParamaters.Add("REFABONNE", subscriberId);
            //Token recieved from Ipag SDK after 3d secure service is completed.
            additionalParamaters.Add("ID3D", dddSecureToken);
            MobilePaymentArgs transactionParamaters = new MobilePaymentArgs(_cardNo, _cardCvv, _cardExpiry, _amount,
                captureBuyer, LanguageUtils.LocalizedString("mPaymentCurrency"),
                AppManager.instance.activeOrder.id.ToString(), additionalParamaters);
            if (captureBuyer)
            {
                response = paymentService.RegisterSubscriber(transactionParamaters);
                //There is a little inconsistency in DroidPaymentService result. sometimes JsonString
                //and sometimes is QueryString.
                IReadOnlyDictionary<string, string> responseValues;
                try
                {
                    responseValues = JsonConvert.DeserializeObject<Dictionary<string, string>>(response);
                }
                catch (JsonReaderException)
                {
                    responseValues = UriUtils.ParseQueryString(response);
                }

                // On a non-success code, response still holds the registration reply, and
                // HandleResponse then reads it as an error while registerSubscriberSuccess is
                // still false.
                if (successCode.Equals(responseValues["CODEREPONSE"]))
                {
                    // The registration's transaction fields and card token are copied into the
                    // same parameters, so DebitSubscriber is called with them.
                    transactionParamaters.AdditionalParameters.Add("NUMTRANS", responseValues["NUMTRANS"]);
                    transactionParamaters.AdditionalParameters.Add("NUMAPPEL", responseValues["NUMAPPEL"]);
                    transactionParamaters.AdditionalParameters.Add("PORTEUR", responseValues["PORTEUR"]);
                    transactionParamaters.AdditionalParameters.Add("DATEVAL", responseValues["DATEVAL"]);

                    PaymentData paymentData = new PaymentData(
                        responseValues["PORTEUR"],
                        responseValues["DATEVAL"],
                        responseValues["PANMASQUE"],
                        AppManager.instance.appUser.id,
                        responseValues["REFABONNE"]
                    );
                    // Awaited, so the token save finishes before the flag is set and the debit
                    // starts.
                    await GeneralAsyncLoad(Configuration.saveUserPaymentTokenFullUrl(),
                        paymentData);
                    registerSubscriberSuccess = true;
                    response = paymentService.DebitSubscriber(transactionParamaters);

                }
            }
            else
            {
                // int.Parse throws if TransactionId is not numeric. A random offset is added, and
                // the upper bound keeps the sum below int.MaxValue. For 1000, Next(1, int.MaxValue
                // - 1000) returns 1 to int.MaxValue - 1001, which gives an id from 1001 to
                // int.MaxValue - 1.
                int uniqueId = int.Parse(transactionParamaters.TransactionId);
                uniqueId = uniqueId + new Random().Next(1, int.MaxValue - uniqueId);
                transactionParamaters.TransactionId = uniqueId.ToString();
                response = paymentService.AuthorizeAndCapture(transactionParamaters);
            }

            // Every branch reaches this call, whether the reply came from the debit, from a failed
            // registration or from authorize-and-capture.
            HandleResponse(response);
        }

        private async void HandleResponse(string response)
        {
            IMvxViewDispatcher viewDispatcher = Mvx.Resolve<IMvxViewDispatcher>();
            // A null reply goes straight to the error screen with the generic internal error text
            // and is not parsed.
            if (response == null)
            {
                string errorText = LanguageUtils.LocalizedString("internalError");
                MvxViewModelRequest errorStatusRequest = MvxViewModelRequest<ErrorStatusViewModel>.GetDefaultRequest();
                errorStatusRequest.ParameterValues = new Dictionary<string, string>();
                errorStatusRequest.ParameterValues.Add("errorText", errorText);
                errorStatusRequest.ParameterValues.Add("registerSubscriberSuccess", registerSubscriberSuccess.ToString());
                viewDispatcher.ShowViewModel(errorStatusRequest);
                return;
            }
            

            // JSON parsing is tried first; a JsonReaderException falls back to query-string
            // parsing, so both reply formats give the same key lookup below.
            IReadOnlyDictionary<string, string> responseValues;
            try
            {
                responseValues = JsonConvert.DeserializeObject<Dictionary<string, string>>(response);
            }
            catch (JsonReaderException)
            {
                responseValues = UriUtils.ParseQueryString(response);
            }

            string responseCode = responseValues["CODEREPONSE"];
            if (successCode.Equals(responseCode))
            {
                SmartOrder activeOrder = AppManager.instance.activeOrder;
                MivaLin.Model.Payment payment = new MivaLin.Model.Payment(
                    activeOrder.id,
                    responseValues["NUMTRANS"],
                    responseValues["PORTEUR"],
                    activeOrder.totalPrice
                );

                // The payment carries the order id, NUMTRANS, the card token PORTEUR and the order
                // total. It is awaited, so it completes before the OK screen opens.
                await GeneralAsyncLoad(Configuration.getPayOrderFullUrl(), payment);

                viewDispatcher.ShowViewModel(MvxViewModelRequest<OkStatusViewModel>.GetDefaultRequest());
            }
            else
            {
                HandleErrorResponse(viewDispatcher, responseCode);
            }
        }

        public void HandleErrorResponse(IMvxViewDispatcher viewDispatcher, string responseCode)
        {
            string errorMessage;
            try
            {
                // The message key is "c" followed by the code, so a code of "12345" looks up
                // "c12345". If the lookup throws a SystemException, the generic internal error
                // text is used.
                errorMessage = LanguageUtils.LocalizedString("c" + responseCode);
            }
            catch (SystemException)
            {
                errorMessage = LanguageUtils.LocalizedString("internalError");
            }

            MvxViewModelRequest errorStatusRequest = MvxViewModelRequest<ErrorStatusViewModel>.GetDefaultRequest();
            errorStatusRequest.ParameterValues = new Dictionary<string, string>();
            errorStatusRequest.ParameterValues.Add("errorText", errorMessage);
            errorStatusRequest.ParameterValues.Add("registerSubscriberSuccess", registerSubscriberSuccess.ToString());
            viewDispatcher.ShowViewModel(errorStatusRequest);
        }
    }
}
