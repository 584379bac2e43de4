/*
 * Runs the card payment step: payTransaction sends the payment request, reads the returned HTML to
 * decide whether 3-D Secure authorization may continue, and then either opens the 3-D Secure web
 * view with the HTML and card data or shows an error page. Start sets OrderId from the active
 * order when the user check passes, and Init takes the registration result passed in by
 * navigation.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared
{
  public class UserDetailsViewModel : MenuViewModel
    {
      private string _registerSubscriberSuccess;
      public override void Start()
      {
            base.Start();
            if (CheckAppUserIsActive("UserDetailsViewModel"))
            {
                OrderId = ""+AppManager.instance.activeOrder.id;
            }
        }
      public void Init(string  registerSubscriberSuccess)
      {
          _registerSubscriberSuccess = registerSubscriberSuccess;
      }
      public string RegisterSubscriberSuccess
      {
          get
          {
              return _registerSubscriberSuccess;
          }
          set
          {
              _registerSubscriberSuccess = value;
              RaisePropertyChanged(() => RegisterSubscriberSuccess);
          }
      }
      public void payTransaction(MobilePaymentArgs mobilePaymentArgs)
        {
            // Payment3DSecure returns the reply HTML directly; a null reply is reported under
            // noConnction.
            var response = Mvx.Resolve<IMobilePaymentService>().Payment3DSecure(mobilePaymentArgs);
            var shouldContinueToAuthorization = ShouldContinueToAuthorization(response);
            var vmDispatcher = Mvx.Resolve<IMvxViewDispatcher>();
            if (shouldContinueToAuthorization != null && shouldContinueToAuthorization.Item1)
            {
                var req = MvxViewModelRequest<Payment3DSecureViewModel>.GetDefaultRequest();
                setParametersFor3DWebView(response, req, mobilePaymentArgs);
                vmDispatcher.ShowViewModel(req);
            }
            else
            {
                // The error defaults to internalError, becomes noConnction for a null reply, and
                // otherwise takes the StatusPBX value that stopped authorization; a non-null
                // result here always has a non-null Item2, because a missing status returns true.
                var error = "internalError";
                if (response == null)
                {
                    error = "noConnction";
                }
                if (shouldContinueToAuthorization != null)
                {
                    error = shouldContinueToAuthorization.Item2;
                }
                HandleErrorResponse(error);
            }

        }

        /// <summary>
        /// Returns null for no reply. Otherwise it returns true with the status when the first
        /// StatusPBX input holds the expected authorization status, false with the status for any
        /// other value, and true with null when no such input exists, e.g. a StatusPBX input with
        /// value Refused gives (false, Refused).
        /// </summary>
        private static Tuple<bool, string> ShouldContinueToAuthorization(string responseHtml)
        {
            if (responseHtml == null) return null;
            var document = new HtmlDocument();
            document.LoadHtml(responseHtml);
            // Only inputs with a name and a non-blank value count, so a StatusPBX input with an
            // empty value is treated as absent.
            var elements = document.DocumentNode.DescendantsAndSelf("input").Where(node => node.Attributes["name"] != null && node.Attributes["value"] != null && !string.IsNullOrWhiteSpace(node.Attributes["value"].Value));
            var shouldContinueToAuthorization = false;
            string customAttribute = null;
            if (elements != null)
            {
                foreach (var e in elements)
                {
                    var customAttributeName = e.Attributes["name"].Value;
                    if ("StatusPBX".Equals(customAttributeName))
                    {
                        customAttribute = e.Attributes["value"].Value;
                        if (!"Autorisation à faire".Equals(customAttribute))
                        {
                            break;
                        }
                        shouldContinueToAuthorization = true;
                        break;
                    }
                }
            }
            // if no custom attributes so it is ok for 3d secure authorization
            if (customAttribute == null)
            {
                shouldContinueToAuthorization = true;
            }
            return new Tuple<bool, string>(shouldContinueToAuthorization, customAttribute);
        }

        private void setParametersFor3DWebView(string response, MvxViewModelRequest mvxViewModelRequest,
                                               MobilePaymentArgs mobilePaymentArgs)
        {
            // All values go as strings into a fresh dictionary; the session id comes from the
            // IdSession entry of AdditionalParameters, and CaptureBuyer is sent through ToString.
            mvxViewModelRequest.ParameterValues = new Dictionary<string, string>();
            mvxViewModelRequest.ParameterValues.Add("html", response);
            mvxViewModelRequest.ParameterValues.Add("sessionId", mobilePaymentArgs.AdditionalParameters["IdSession"]);
            mvxViewModelRequest.ParameterValues.Add("captureBuyer", mobilePaymentArgs.CaptureBuyer.ToString());
            mvxViewModelRequest.ParameterValues.Add("cardNo", mobilePaymentArgs.CreditCardNo);
            mvxViewModelRequest.ParameterValues.Add("cardExpiry", mobilePaymentArgs.CreditCardExp);
            mvxViewModelRequest.ParameterValues.Add("cardCvv", mobilePaymentArgs.CreditCardCvv);
            mvxViewModelRequest.ParameterValues.Add("amount", mobilePaymentArgs.SalePrice);
        }

        private void HandleErrorResponse(string responseCode)
        {
            var vmDispatcher = Mvx.Resolve<IMvxViewDispatcher>();
            String message;
            try
            {
                // The error text is looked up under c plus the code, e.g. Refused becomes
                // cRefused; a SystemException from the lookup falls back to the internalError key.
                message = LanguageUtils.LocalizedString("c" + responseCode);
            }
            catch (SystemException)
            {
                message = "internalError";
            }
            // noConnction always shows checkoutOfflineMode, overriding the lookup; these fallback
            // texts are passed as keys and are not localized here.
            if (responseCode == "noConnction")
            {
                message = "checkoutOfflineMode";
            }
            var req = MvxViewModelRequest<ErrorStatusViewModel>.GetDefaultRequest();
            req.ParameterValues = new Dictionary<string, string>();
            req.ParameterValues.Add("errorText", message);
            vmDispatcher.ShowViewModel(req);
        }
        public override void SubscribeMessenger()
        {          
        }
    }
}
