/*
 * Acr.UserDialogs ConfirmConfig that carries an extra SmartConfig in its Config property.
 */
using Acr.UserDialogs;

namespace Shared
{
    public class CustomConfirmConfig : ConfirmConfig
    {
        public SmartConfig Config { get; set; }
    }
}
