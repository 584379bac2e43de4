/*
 * Holds payment connection values (site, rang, merchantId, hmacKey and two URLs) and reads them
 * from JSON text with Newtonsoft.Json through toObj.
 */
using Newtonsoft.Json;

namespace Shared.MivaLin.Model
{
    public class MobilePaymentConnectivityDetails
    {
        public long id { get; set; }

        public string site { get; set; }

        public string rang { get; set; }

        public string merchantId { get; set; }

        public string hmacKey { get; set; }

        public string dddSecureUrl { get; set; }

        public string paymentUrl { get; set; }

        /// <summary>
        /// Sets every property except id, which stays 0 unless something assigns it afterwards, for
        /// example during deserialization.
        /// </summary>
        public MobilePaymentConnectivityDetails(string site, string rang, string merchantId, string hmacKey, string dddSecureUrl, string paymentUrl)
        {
            this.site = site;
            this.rang = rang;
            this.merchantId = merchantId;
            this.hmacKey = hmacKey;
            this.dddSecureUrl = dddSecureUrl;
            this.paymentUrl = paymentUrl;
        }

        public static MobilePaymentConnectivityDetails toObj(string json)
        {
            return JsonConvert.DeserializeObject<MobilePaymentConnectivityDetails>(json);
        }
    }
}
