/*
 * Keeps the operator's store activities and a view of them filtered by store name. Setting
 * StoreActivities resets the filtered view to the same list object. Filter(string) always starts
 * again from the full list.
 */
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Linq;
using Cirrious.MvvmCross.ViewModels;

namespace Shared
{
    public class StoreActivityModelInspector : MvxNotifyPropertyChanged, IStoreActivityModelInspector
    {
        private List<StoreActivity> _storeActivities = new List<StoreActivity>();

        public List<StoreActivity> StoreActivities
        {
            get => _storeActivities;
            set
            {
                _storeActivities = value;
                FilteredStoreActivities = value;
                RaisePropertyChanged(() => StoreActivities);
            }
        }

        private List<StoreActivity> _filteredStoreActivities = new List<StoreActivity>();

        public List<StoreActivity> FilteredStoreActivities
        {
            get => _filteredStoreActivities;
            set
            {
                _filteredStoreActivities = value;
                RaisePropertyChanged(() => FilteredStoreActivities);
            }
        }

        /// <summary>
        /// The match ignores case and looks for the text anywhere in the store name. For example,
        /// "mall" matches a store named "North Mall". Null or empty text restores the full list.
        /// </summary>
        public void Filter(string filterBy)
        {
            if (string.IsNullOrEmpty(filterBy))
            {
                FilteredStoreActivities = StoreActivities;
                return;
            }

            FilteredStoreActivities = StoreActivities
                .Where(sa => sa.store.name.ToLower().Contains(filterBy.ToLower()))
                .ToList();

        }
    }
}
