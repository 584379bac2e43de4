/*
 * Holds a list of order headers, a read-only filtered view of it, a count and an IsFiltered flag;
 * filtering takes either text or OrderFilter objects.
 */
using System.Collections.Generic;

namespace Shared
{
    public interface IOrderListModelInspector
    {
        List<OrderHeaderType> Orders { get; set; }
        List<OrderHeaderType> FilteredOrderes { get; }
        int OrderCount { get; }
        bool IsFiltered { get; }
        void Filter(string filterBy);
        void Filter(List<OrderFilter> orderFilters);
    }
}
