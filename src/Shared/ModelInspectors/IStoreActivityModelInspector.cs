/*
 * Holds store activities, a read-only filtered list, and a Filter method that takes text.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IStoreActivityModelInspector
    {
        List<StoreActivity> StoreActivities { get; set; }
        List<StoreActivity> FilteredStoreActivities { get; }
        void Filter(string filterBy);
    }
}
