/*
 * Acr.UserDialogs AlertConfig that carries an extra SmartConfig in its Config property.
 */
using Acr.UserDialogs;

namespace Shared
{
    public class CustomAlertConfig : AlertConfig
    {
        public SmartConfig Config { get; set; }
    }
}
