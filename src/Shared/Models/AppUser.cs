/*
 * Customer model that toObj deserializes from JSON. useBasketCalculation is not stored on the
 * object: it is read from and written to the resolved ILocalizationUtil, so every AppUser instance
 * shares the same value.
 */
using Newtonsoft.Json;
using Android.Runtime;
using Cirrious.CrossCore;

namespace Shared
{
    public class AppUser
    {
        public long id { get; set; }
        public string name { get; set; }
        public string address { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string memberId { get; set; }
        public string uuid { get; set; }
        public string customerBarcode { get; set; }

        public Profile profile { get; set; }

        public Location lastLocation { get; set; }

        public PaymentData paymentData { get; set; }
        
        public bool ShouldSerializeactiveOrder()
        {
            return false;
        }

        public static AppUser toObj(string json){
            return JsonConvert.DeserializeObject<AppUser>(json);
        }

        /// <summary>
        /// As a public get/set property, Json.NET also reads it when serializing and sets it when
        /// deserializing, and each of those goes through ILocalizationUtil.
        /// </summary>
        public bool useBasketCalculation
        {
            get
            {
                return Mvx.Resolve<ILocalizationUtil>().GetNeedsBasketCalculation();
            }
            set
            {
                Mvx.Resolve<ILocalizationUtil>().SetNeedBasketCalculation(value);
            }
        }
    }
}
