/*
 * Builds form-encoded card payment requests and posts them synchronously to store-specific
 * endpoints. MobilePaymentArgs collects the card fields along with the site, rang, merchant id,
 * HMAC key and URLs from the active order's store, so an active order with store details must
 * exist before one is built. Each request method in VerifonePaymentService adds parameters in a
 * fixed order, signs those added so far with computeHMAC, then appends card data and the HMAC and
 * passes the list to sendRequest, which returns the response body or null. Payment3DSecure posts
 * to a separate URL without an HMAC and writes an IdSession entry into the caller's
 * AdditionalParameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Shared.MivaLin.Model;

namespace Shared
{
    public class MobilePaymentArgs
    {
        public string CreditCardNo { get; private set; }
        public string CreditCardCvv { get; private set; }
        public string CreditCardExp { get; private set; }
        public string SalePrice { get; private set; }
        public bool CaptureBuyer { get; private set; }
        public string Currency { get; private set; }
        /// <summary>
        /// The only property with a public setter; the rest are fixed at construction.
        /// </summary>
        public string TransactionId { get; set; }

        public string Site { get; private set; }
        public string Rang { get; private set; }
        public string MerchantId { get; private set; }
        public string HmacKey { get; private set; }
        public string VerifoneHybridUrl { get; private set; }
        public string Verifone3DSecureUrl { get; private set; }
        public IDictionary<string, string> AdditionalParameters { get; private set; }

        public MobilePaymentArgs(string creditCardNo, string creditCardCvv, string creditCardExp, string salePrice, bool captureBuyer, string currency, string transactionId,
           IDictionary<string, string> additionalParameters)
        {
			// Read once here, so later changes to activeOrder don't affect an instance already
			// built; a null activeOrder or store makes the constructor throw.
			MobilePaymentConnectivityDetails connectivityDetails=AppManager.instance.activeOrder.store.mpConnectivityDetails;
            CreditCardNo = creditCardNo;
            CreditCardCvv = creditCardCvv;
            CreditCardExp = creditCardExp;
            SalePrice = salePrice;
            CaptureBuyer = captureBuyer;
            Currency = currency;
            TransactionId = transactionId;
            Site = connectivityDetails.site;
            Rang = connectivityDetails.rang;
            MerchantId = connectivityDetails.merchantId;
            HmacKey = connectivityDetails.hmacKey;
            VerifoneHybridUrl = connectivityDetails.paymentUrl;
            Verifone3DSecureUrl = connectivityDetails.dddSecureUrl;
            AdditionalParameters = additionalParameters;
        }
    }

    public class VerifonePaymentService : IMobilePaymentService
    {
        /// <summary>
        /// Keys computeHMAC skips when it builds the message, even though they are still sent in
        /// the form body.
        /// </summary>
        List<string> parametersNotForHMAC = new List<string>();
        /// <summary>
        /// A localized resource string, sent as URLRetour by Payment3DSecure.
        /// </summary>
        string verifoneRedirectUrl = LanguageUtils.LocalizedString("verifoneRedirectUrl");
        /// <summary>
        /// Sent as VERSION in every signed request.
        /// </summary>
        static string version = "00104";
        /// <summary>
        /// One client is shared by all instances and unpacks gzip or deflate response bodies.
        /// </summary>
        static HttpClient client = new HttpClient(new HttpClientHandler { AutomaticDecompression = System.Net.DecompressionMethods.Deflate | System.Net.DecompressionMethods.GZip });

        public VerifonePaymentService()
        {
            parametersNotForHMAC.Add("MODE");
            parametersNotForHMAC.Add("REFABONNE");
            parametersNotForHMAC.Add("NUMAPPEL");
            parametersNotForHMAC.Add("NUMTRANS");
            parametersNotForHMAC.Add("ID3D");
        }

        /// <summary>
        /// Keys up to VERSION are added in alphabetical order, and computeHMAC signs them in list
        /// order, so reordering these lines changes the signed message.
        /// </summary>
        public string RegisterSubscriber(MobilePaymentArgs mobilePaymentArgs)
		{
			var requestParameters = new List<KeyValuePair<string, string>>();
			requestParameters.Add(new KeyValuePair<string, string>("ACTIVITE", "027"));
			requestParameters.Add(new KeyValuePair<string, string>("ARCHIVAGE", mobilePaymentArgs.TransactionId));
			// Local time as 14 digits: day, month, four-digit year, 24-hour hour, minutes,
			// seconds.
			requestParameters.Add(new KeyValuePair<string, string>("DATEQ", DateTime.Now.ToString("ddMMyyyyHHmmss")));
			requestParameters.Add(new KeyValuePair<string, string>("DEVISE", mobilePaymentArgs.Currency));
			// The IDictionary indexer throws KeyNotFoundException if ID3D is missing; an empty or
			// null value only leaves the parameter out.
			string id3d = mobilePaymentArgs.AdditionalParameters["ID3D"];
			if (!string.IsNullOrEmpty(id3d))
				requestParameters.Add(new KeyValuePair<string, string>("ID3D", id3d));
			requestParameters.Add(new KeyValuePair<string, string>("MODE", "JS"));
			requestParameters.Add(new KeyValuePair<string, string>("MONTANT", mobilePaymentArgs.SalePrice));
			requestParameters.Add(new KeyValuePair<string, string>("NUMQUESTION", mobilePaymentArgs.TransactionId));
			requestParameters.Add(new KeyValuePair<string, string>("RANG", mobilePaymentArgs.Rang));
			requestParameters.Add(new KeyValuePair<string, string>("REFABONNE", mobilePaymentArgs.AdditionalParameters["REFABONNE"]));
			requestParameters.Add(new KeyValuePair<string, string>("REFERENCE", mobilePaymentArgs.TransactionId));
			requestParameters.Add(new KeyValuePair<string, string>("SITE", mobilePaymentArgs.Site));
			requestParameters.Add(new KeyValuePair<string, string>("TYPE", "00056"));
			requestParameters.Add(new KeyValuePair<string, string>("VERSION", version));
            // Signed before the card fields go in, so PORTEUR, DATEVAL, CVV and the HMAC itself
            // never enter the message; MODE, REFABONNE and ID3D are excluded by
            // parametersNotForHMAC.
            var computedHmac = computeHMAC(requestParameters, mobilePaymentArgs.HmacKey);


			// Card number, expiry and CVV come straight from the args here.
			requestParameters.Add(new KeyValuePair<string, string>("PORTEUR", mobilePaymentArgs.CreditCardNo));
			requestParameters.Add(new KeyValuePair<string, string>("DATEVAL", mobilePaymentArgs.CreditCardExp));
			requestParameters.Add(new KeyValuePair<string, string>("CVV", mobilePaymentArgs.CreditCardCvv));
			requestParameters.Add(new KeyValuePair<string, string>("HMAC", computedHmac));
			return sendRequest(requestParameters, mobilePaymentArgs.VerifoneHybridUrl);
		}

		/// <summary>
		/// Same layout as RegisterSubscriber without ID3D, but adds NUMAPPEL and NUMTRANS, which
		/// are sent yet excluded from the HMAC; AdditionalParameters must contain NUMAPPEL,
		/// NUMTRANS, REFABONNE, PORTEUR and DATEVAL.
		/// </summary>
		public string DebitSubscriber(MobilePaymentArgs mobilePaymentArgs)
		{
			var requestParameters = new List<KeyValuePair<string, string>>();
			requestParameters.Add(new KeyValuePair<string, string>("ACTIVITE", "027"));
			requestParameters.Add(new KeyValuePair<string, string>("ARCHIVAGE", mobilePaymentArgs.TransactionId));
			requestParameters.Add(new KeyValuePair<string, string>("DATEQ", DateTime.Now.ToString("ddMMyyyyHHmmss")));
			requestParameters.Add(new KeyValuePair<string, string>("DEVISE", mobilePaymentArgs.Currency));
			requestParameters.Add(new KeyValuePair<string, string>("MODE", "JS"));
			requestParameters.Add(new KeyValuePair<string, string>("MONTANT", mobilePaymentArgs.SalePrice));
			requestParameters.Add(new KeyValuePair<string, string>("NUMAPPEL", mobilePaymentArgs.AdditionalParameters["NUMAPPEL"]));
			requestParameters.Add(new KeyValuePair<string, string>("NUMQUESTION", mobilePaymentArgs.TransactionId));
			requestParameters.Add(new KeyValuePair<string, string>("NUMTRANS", mobilePaymentArgs.AdditionalParameters["NUMTRANS"]));
			requestParameters.Add(new KeyValuePair<string, string>("RANG", mobilePaymentArgs.Rang));
			requestParameters.Add(new KeyValuePair<string, string>("REFABONNE", mobilePaymentArgs.AdditionalParameters["REFABONNE"]));
			requestParameters.Add(new KeyValuePair<string, string>("REFERENCE", mobilePaymentArgs.TransactionId));
			requestParameters.Add(new KeyValuePair<string, string>("SITE", mobilePaymentArgs.Site));
			requestParameters.Add(new KeyValuePair<string, string>("TYPE", "00052"));
			requestParameters.Add(new KeyValuePair<string, string>("VERSION", version));
            var computedHmac = computeHMAC(requestParameters, mobilePaymentArgs.HmacKey);

			// Card number and expiry come from AdditionalParameters here, not from the args' card
			// fields; only the CVV comes from the args.
			requestParameters.Add(new KeyValuePair<string, string>("PORTEUR", mobilePaymentArgs.AdditionalParameters["PORTEUR"]));
			requestParameters.Add(new KeyValuePair<string, string>("DATEVAL", mobilePaymentArgs.AdditionalParameters["DATEVAL"]));
			requestParameters.Add(new KeyValuePair<string, string>("CVV", mobilePaymentArgs.CreditCardCvv));
			requestParameters.Add(new KeyValuePair<string, string>("HMAC", computedHmac));
			return sendRequest(requestParameters, mobilePaymentArgs.VerifoneHybridUrl);
		}

		/// <summary>
		/// Matches DebitSubscriber's stored-card parameters but has no NUMAPPEL, NUMTRANS or CVV
		/// and uses a different TYPE.
		/// </summary>
		public string AuthorizationAndDebitSubscriber(MobilePaymentArgs mobilePaymentArgs)
		{
			var requestParameters = new List<KeyValuePair<string, string>>();
			requestParameters.Add(new KeyValuePair<string, string>("ACTIVITE", "027"));
			requestParameters.Add(new KeyValuePair<string, string>("ARCHIVAGE", mobilePaymentArgs.TransactionId));
			requestParameters.Add(new KeyValuePair<string, string>("DATEQ", DateTime.Now.ToString("ddMMyyyyHHmmss")));
			requestParameters.Add(new KeyValuePair<string, string>("DEVISE", mobilePaymentArgs.Currency));
			requestParameters.Add(new KeyValuePair<string, string>("MODE", "JS"));
			requestParameters.Add(new KeyValuePair<string, string>("MONTANT", mobilePaymentArgs.SalePrice));
			requestParameters.Add(new KeyValuePair<string, string>("NUMQUESTION", mobilePaymentArgs.TransactionId));
			requestParameters.Add(new KeyValuePair<string, string>("RANG", mobilePaymentArgs.Rang));
			requestParameters.Add(new KeyValuePair<string, string>("REFABONNE", mobilePaymentArgs.AdditionalParameters["REFABONNE"]));
			requestParameters.Add(new KeyValuePair<string, string>("REFERENCE", mobilePaymentArgs.TransactionId));
			requestParameters.Add(new KeyValuePair<string, string>("SITE", mobilePaymentArgs.Site));
			requestParameters.Add(new KeyValuePair<string, string>("TYPE", "00053"));
			requestParameters.Add(new KeyValuePair<string, string>("VERSION", version));
            var computedHmac = computeHMAC(requestParameters, mobilePaymentArgs.HmacKey);

			requestParameters.Add(new KeyValuePair<string, string>("PORTEUR", mobilePaymentArgs.AdditionalParameters["PORTEUR"]));
			requestParameters.Add(new KeyValuePair<string, string>("DATEVAL", mobilePaymentArgs.AdditionalParameters["DATEVAL"]));
			requestParameters.Add(new KeyValuePair<string, string>("HMAC", computedHmac));
			return this.sendRequest(requestParameters, mobilePaymentArgs.VerifoneHybridUrl);
		}

		/// <summary>
		/// Unlike the subscriber calls, it sends no REFABONNE and uses ACTIVITE 024; as in
		/// RegisterSubscriber, ID3D is added only when non-empty, and the card comes from the args.
		/// </summary>
		public string AuthorizeAndCapture(MobilePaymentArgs mobilePaymentArgs)
		{
			var requestParameters = new List<KeyValuePair<string, string>>();
			requestParameters.Add(new KeyValuePair<string, string>("ACTIVITE", "024"));
			requestParameters.Add(new KeyValuePair<string, string>("ARCHIVAGE", mobilePaymentArgs.TransactionId));
			requestParameters.Add(new KeyValuePair<string, string>("DATEQ", DateTime.Now.ToString("ddMMyyyyHHmmss")));
			requestParameters.Add(new KeyValuePair<string, string>("DEVISE", mobilePaymentArgs.Currency));
			string id3d=mobilePaymentArgs.AdditionalParameters["ID3D"];
			if(!string.IsNullOrEmpty(id3d))
				requestParameters.Add(new KeyValuePair<string, string>("ID3D", id3d));
			requestParameters.Add(new KeyValuePair<string, string>("MODE", "JS"));
			requestParameters.Add(new KeyValuePair<string, string>("MONTANT", mobilePaymentArgs.SalePrice));
			requestParameters.Add(new KeyValuePair<string, string>("NUMQUESTION", mobilePaymentArgs.TransactionId));
			requestParameters.Add(new KeyValuePair<string, string>("RANG", mobilePaymentArgs.Rang));
			requestParameters.Add(new KeyValuePair<string, string>("REFERENCE", mobilePaymentArgs.TransactionId));
			requestParameters.Add(new KeyValuePair<string, string>("SITE", mobilePaymentArgs.Site));
			requestParameters.Add(new KeyValuePair<string, string>("TYPE", "00003"));
			requestParameters.Add(new KeyValuePair<string, string>("VERSION", version));
            var computedHmac = computeHMAC(requestParameters, mobilePaymentArgs.HmacKey);

			requestParameters.Add(new KeyValuePair<string, string>("PORTEUR", mobilePaymentArgs.CreditCardNo));
			requestParameters.Add(new KeyValuePair<string, string>("DATEVAL", mobilePaymentArgs.CreditCardExp));
			requestParameters.Add(new KeyValuePair<string, string>("CVV", mobilePaymentArgs.CreditCardCvv));
			requestParameters.Add(new KeyValuePair<string, string>("HMAC", computedHmac));
			return this.sendRequest(requestParameters, mobilePaymentArgs.VerifoneHybridUrl);
		}



		/// <summary>
		/// Blocks on the post and on reading the body; returns null when the status is not a
		/// success, when the token cancels, or on any exception, since the catch discards them all.
		/// </summary>
		private string sendRequest(List<KeyValuePair<string, string>> parameters, string url)
		{
            // The 50 seconds count from here and cover only PostAsync; ReadAsStringAsync is not
            // given the token.
            var cancelSrc = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(50));

            string res = null;
			using (FormUrlEncodedContent content = new FormUrlEncodedContent(parameters))
			{
				// Replaces the content headers with a single form Content-Type header.
				content.Headers.Clear();
				content.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
				try
				{
					// Posted through the shared static client, so every instance uses the same
					// connection settings.
					HttpResponseMessage response = client.PostAsync(url, content, cancelSrc.Token).Result;

					if (response.IsSuccessStatusCode)
					{
						var responseContent = response.Content;
						res = responseContent.ReadAsStringAsync().Result;
					}
				}
				catch (Exception) { }
			}
			return res;
		}

		/// <summary>
		/// Joins non-excluded pairs as key=value with ampersands in list order, e.g.
		/// (A,1),(MODE,JS),(B,2) gives "A=1&amp;B=2"; values are not URL-encoded here, unlike in
		/// the form body.
		/// </summary>
		private string computeHMAC(List<KeyValuePair<string, string>> parameters, string hmacKey)
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (var keyValuePair in parameters)
			{
				if (!(this.parametersNotForHMAC.Contains(keyValuePair.Key)))
				{
					stringBuilder.Append(keyValuePair.Key).Append("=").Append(keyValuePair.Value).Append("&");
				}
			}
			// Drops the trailing ampersand; at least one non-excluded pair is needed, or the
			// builder is empty and Remove fails.
			var message = stringBuilder.Remove(stringBuilder.Length - 1, 1).ToString();

            // The signature comes from HashUtils.HmacCalc over this message with the store's
            // hmacKey.
            return MivaLin.Utils.HashUtils.HmacCalc(message, hmacKey);
        }

		/// <summary>
		/// Uses merchant-style field names and the 3-D Secure URL, and, unlike the other requests,
		/// sends no HMAC.
		/// </summary>
		public string Payment3DSecure(MobilePaymentArgs mobilePaymentArgs)
		{
			var requestParameters = new List<KeyValuePair<string, string>>();
			requestParameters.Add(new KeyValuePair<string, string>("IdMerchant", mobilePaymentArgs.MerchantId));
			// REFABONNE, an ampersand and a fresh Guid, so each call gets a new session id;
			// FormUrlEncodedContent encodes the ampersand in the body.
			string idSession = mobilePaymentArgs.AdditionalParameters["REFABONNE"] + "&" + Guid.NewGuid();
			// IDictionary.Add throws ArgumentException if IdSession already exists, so one args
			// object can go through this method only once.
			mobilePaymentArgs.AdditionalParameters.Add("IdSession", idSession);
            requestParameters.Add(new KeyValuePair<string, string>("IdSession", idSession));
            requestParameters.Add(new KeyValuePair<string, string>("Amount", mobilePaymentArgs.SalePrice));
			requestParameters.Add(new KeyValuePair<string, string>("Currency", mobilePaymentArgs.Currency));
			requestParameters.Add(new KeyValuePair<string, string>("CCNumber", mobilePaymentArgs.CreditCardNo));
			requestParameters.Add(new KeyValuePair<string, string>("CCExpDate", mobilePaymentArgs.CreditCardExp));
			requestParameters.Add(new KeyValuePair<string, string>("CVVCode", mobilePaymentArgs.CreditCardCvv));
			requestParameters.Add(new KeyValuePair<string, string>("URLRetour", verifoneRedirectUrl));
			return this.sendRequest(requestParameters, mobilePaymentArgs.Verifone3DSecureUrl);
		}
	}
}
