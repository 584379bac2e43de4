/*
 * Process-wide holder of session state. A single static instance carries the signed-in user,
 * active order, settings, last scan, location, cart and cart weight, plus a string-keyed bag of
 * extra flags. Other code reads and writes these properties directly. The string constants are
 * keys meant for that bag, and CleanAdditionalAttributes empties it.
 */
using System.Collections.Generic;
using Android.Content;
using Shared.MivaLin.Model;

namespace Shared{
    public class AppManager{

        /*
         * Rating screen state (order context -> only say once)
         */
        public static string DidShowRatingScreenKey = "DidShowRatingScreenInCurrentContext";

        //whether actions(modify autoscan bag and choose bags) were done
        public static string DidChooseBagsKey = "DidChooseBagsInCurrentOrder";

        //whether a customer was scanned(at least one)
        public static string DidScanCustomerCardKey = "DidScanCustomerCard";

        //Whether animation of swiping of first row on scanned cart was animated atleast once
        public static string DidAnimateSwipeFirstRowKey = "DidAnimateSwipeFirstRow";

        public static string NeedsAdminOnlyKey = "NeedsAdminOnlyKey";

        /// <summary>
        /// Created eagerly when the class is first used, and the private constructor allows no
        /// other instance. It starts with an empty Settings object, so settings is non-null until
        /// something replaces it.
        /// </summary>
        public static AppManager instance = new AppManager();

        public AppUser appUser { get; set; }

        public SmartOrder activeOrder { get; set; }
        public string BoxId { get; set; }

        public User sampler { get; set; }

        public Settings settings { get; set; }

        public string LastScanned { get; set; }
        public string LastScannedId { get; set; }

        public Item LastScannedItem { get; set; }

        public Location location { get; set; }

        public Cart Cart { get; set; }

        public double CartWeight { get; set; }
        
        public ItemSampleResponse itemSampleResponse { get; set; }

        /// <summary>
        /// Holds flags such as the keys above. BaseViewModel.ReportWarning stores server exception
        /// codes here with the value true.
        /// </summary>
        Dictionary<string, object> AdditionalAttributes = new Dictionary<string, object>();

        private AppManager(){
            settings = new Settings();
        }

        public void initializeMvxApplication(Context applicationContext){ 

        }

        /// <summary>
        /// Overwrites an existing key instead of throwing, which Dictionary.Add would do on a
        /// duplicate.
        /// </summary>
        public void AddObjectToAdditionalAttributes(string key, object value)
        {
            if(AdditionalAttributes.ContainsKey(key))
            {
                AdditionalAttributes[key] = value;
            }
            else
            {
                AdditionalAttributes.Add(key, value);

            }
        }

        /// <summary>
        /// A missing key yields a boxed false rather than null, so a caller that casts the result
        /// to bool reads an absent key as false.
        /// </summary>
        public object GetObjectFromAdditionalAttributes(string key)
        {
            if(AdditionalAttributes.ContainsKey(key))
            {
                return AdditionalAttributes[key];
            }

            return false;
        }

        public void CleanAdditionalAttributes()
        {
            AdditionalAttributes.Clear();
        }
    }  
}
