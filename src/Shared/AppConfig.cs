/*
 * Keeps named configuration entries in one lazily created AppConfiguration instance. AddConfig
 * stores entries by name and replaces any existing entry with that name. GetConfigForKey returns
 * the stored value, or the localized string for the key when no entry exists.
 */
using System.Collections.Generic;

namespace Shared
{
    public class AppConfig
    {
        public string category { get; set; }
        public string name { get; set; }
        public string value { get; set; }
    }

    public sealed class AppConfiguration
    {
        private static AppConfiguration instance = null;
        private AppConfiguration()
        {
        }

        private Dictionary<string,AppConfig> configurations { get; set; }

        public void AddConfig(AppConfig value){
            // Entries without a name or a value are ignored, so a stored value is never null.
            if (value == null || value.name == null || value.value == null){
                return;
            }
			
			if (configurations == null){
                configurations = new Dictionary<string, AppConfig>();
            }
			
			// Remove followed by Add replaces a duplicate name; Add alone would throw on an
			// existing key.
			if (configurations.ContainsKey(value.name)){
				configurations.Remove(value.name);
			}
			configurations.Add(value.name, value);
        }

        public string GetConfigForKey(string key){

			if (configurations != null && configurations.ContainsKey(key)){
                return configurations[key].value;
            }else{
                // Also reached before any config has been added, because the dictionary is created
                // on the first AddConfig.
                return LanguageUtils.LocalizedString(key);

            }

        }

        public void CleanConfigurations(){

            // Replaces the dictionary with an empty one, so later lookups fall back to localized
            // strings until entries are added again.
            configurations = new Dictionary<string, AppConfig>();

        }

        public static AppConfiguration Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AppConfiguration();
                }


                return instance;

            }
        }
		
		/// <summary>
		/// Key names to pass to GetConfigForKey.
		/// </summary>
		public string allowMultipleCartsKey = "allow_multiple_carts";
        public string showMinimalMenuOnly = "showMinimalMenuOnly";
    }
}
