/*
 * Keeps the full order list and a filtered view that combines status checkboxes with a text match
 * on the order id. Setting Orders reapplies the last status filters and the last search text, then
 * notifies bindings. Setting FilteredOrderes notifies both the list and OrderCount. Filter(string)
 * narrows the current filtered list step by step. When the text gets shorter, it first rebuilds
 * the list from the stored status filters.
 */
using System.Collections.Generic;
using System.Linq;
using Cirrious.MvvmCross.ViewModels;

namespace Shared
{
    public class OrderListModelInspector : MvxNotifyPropertyChanged, IOrderListModelInspector
    {
        private List<OrderHeaderType> _orders = new List<OrderHeaderType>();
        public List<OrderHeaderType> Orders
        {
            get => _orders;
            set
            {
                _orders = value;
                filterOrders();
                RaisePropertyChanged(() => Orders);
            }
        }
        
        private List<OrderHeaderType> _filteredOrders = new List<OrderHeaderType>();

        public List<OrderHeaderType> FilteredOrderes
        {
            get => _filteredOrders;
            set
            {
                _filteredOrders = value;
                RaisePropertyChanged(() => FilteredOrderes);
                RaisePropertyChanged(() => OrderCount);
            }
        }

        private string filterText = "";

        /// <summary>
        /// The text filter works on the current filtered list, not on Orders. For example, typing
        /// "12" after "1" only narrows the existing result. Deleting back to "1" is shorter than
        /// "12", so the list is first rebuilt from filterList and then matched against "1".
        /// </summary>
        public void Filter(string filterBy)
        {
            if (filterBy.Length < filterText.Length)
            {
                Filter(filterList);
            }
            
            filterText = filterBy;
            
            // The text is recorded before this return, so an empty string leaves the
            // status-filtered list as it is and later reapplications use the empty text.
            if (string.IsNullOrEmpty(filterBy)) return;

            FilteredOrderes = FilteredOrderes
                .Where(order => order.id.ToString().Contains(filterBy.ToLower()))
                .ToList();
        }

        private List<OrderFilter> filterList = new List<OrderFilter>();
        /// <summary>
        /// The filters are stored so that later text edits and new Orders can reapply them. The All
        /// entry is never treated as a status to match. For example, if Paid and Cancelled are
        /// checked, the result keeps the orders whose GetFilterStatus is either of them.
        /// </summary>
        public void Filter(List<OrderFilter> orderFilters)
        {
            filterList = orderFilters;
            var checkedFilters = new List<OrderFilterStatus>();
            foreach (var of in orderFilters)
            {
                if (of.Status != OrderFilterStatus.All && of.IsChecked)
                {
                    checkedFilters.Add(of.Status);
                }
            }

            if (checkedFilters.Count == 0)
            {
                // With nothing checked, the filtered view is the same list object as Orders, not a
                // copy.
                FilteredOrderes = Orders;
                return;
            }

            var filteredOrders = new List<OrderHeaderType>();
            foreach (var o in Orders)
            {
                if (checkedFilters.Contains(o.GetFilterStatus()))
                {
                    filteredOrders.Add(o);
                }
            }

            FilteredOrderes = filteredOrders;
        }

        /// <summary>
        /// When a filter is active, every shown order is counted. When no filter is active, only
        /// active orders are counted. For example, 10 orders with 3 active and no filter give 3,
        /// while a filter that leaves 4 orders gives 4.
        /// </summary>
        public int OrderCount
        {
            get
            {
                if (IsFiltered) return FilteredOrderes.Count;
                var result = 0;
                foreach (var o in FilteredOrderes)
                    if (o.isActive) result++;
                return result;
            }
        }

        /// <summary>
        /// Only the counts are compared, so a filter that keeps every order counts as unfiltered.
        /// </summary>
        public bool IsFiltered => Orders.Count != FilteredOrderes.Count;

        /// <summary>
        /// An empty filterText matches every id, because Contains("") is true.
        /// </summary>
        private void filterOrders()
        {
            Filter(filterList);
            FilteredOrderes = FilteredOrderes
                .Where(order => order.id.ToString().Contains(filterText.ToLower()))
                .ToList();
        }
    }
}
