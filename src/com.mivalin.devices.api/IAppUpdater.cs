/*
 * Updates the app from sourceUrl. Progress is reported as percentages, and OnComplete fires at the
 * end with a bool.
 */
using System;

namespace com.mivalin.devices.api
{
    public interface IAppUpdater
    {
        EventHandler<bool> OnComplete { get; set; }
        void Update(string sourceUrl, Action<int> percentChanged = null);
    }
}
