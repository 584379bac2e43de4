/*
 * Acr.UserDialogs PromptConfig that carries an extra SmartConfig in its Config property.
 */
using Acr.UserDialogs;

namespace Shared
{
    public class CustomPromptConfig : PromptConfig
    {
        public SmartConfig Config { get; set; }
    }
}
