using System;
using Shared;

namespace com.mivalin.android.core
{
    // For a device without a charging dock: the device is never put on the charger, so OnEntered never fires.
    public class DummyChargerListener : IChargerListener
    {
        /// <summary>
        /// Handlers set here are only stored.
        /// </summary>
        public EventHandler OnEntered { get; set; }
    }
}
