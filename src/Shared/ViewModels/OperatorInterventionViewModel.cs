/*
 * Lists interventions for approval and filters them by a search string. Init sets the mode from
 * its parameter and Start loads the results from the server. ProcessResponse wraps the results and
 * reapplies the current search on the main thread. ApproveInterventionResult sends one approval
 * and marks that result approved locally.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cirrious.CrossCore;
using Newtonsoft.Json;

namespace Shared
{
    public class OperatorInterventionViewModel : AdminMenuViewModel
    {
        bool onlyOrder;
        string searchString = "";
        List<InterventionItemWrapper> interventions = new List<InterventionItemWrapper>();
        List<InterventionItemWrapper> _filteredInterventions = new List<InterventionItemWrapper>();

        public void Init(string onlyOrder)
        {
            // Only the exact string "true" turns the mode on; "True" or null leave it off.
            this.onlyOrder = onlyOrder == "true";
        }

        public override void Start()
        {
            base.Start();
            load();
        }

        // the unapproved interventions of the customer's order (onlyOrder), else of the selected store
        public async void load()
        {
            // If onlyOrder is set but there is no active order, it falls back to the selected
            // store's list.
            if (onlyOrder && AppManager.instance.activeOrder != null)
            {
                await GeneralAsyncLoad(Configuration.getUnapprovedInterventionResultsForOrder(), AppManager.instance.activeOrder.id, ProcessResponse);
            }
            else
            {
                await GeneralAsyncLoad(Configuration.getUnApprovedInterventionsFullURL(), Mvx.Resolve<ISelectedStoreActivityModelInspector>().StoreId, ProcessResponse);
            }
        }

        public List<InterventionItemWrapper> FilteredInterventions
        {
            get { return _filteredInterventions; }
            set
            {
                _filteredInterventions = value;
                RaisePropertyChanged(() => FilteredInterventions);
            }
        }

        public string SearchString
        {
            get { return searchString; }
            set
            {
                searchString = value ?? "";
                // An entry matches if its order id contains the text, or its message contains it
                // ignoring case; searching "12" matches an intervention of order 3125. An empty
                // search keeps every entry.
                FilteredInterventions = interventions
                    .Where(i => i.orderId.ToString().Contains(searchString) || (i.message ?? "").ToLower().Contains(searchString.ToLower()))
                    .ToList();
            }
        }

        private void ProcessResponse(byte[] byteContent, bool silent)
        {
            // A JSON null body gives null here, which the next step turns into an empty list
            // rather than an exception.
            var results = JsonConvert.DeserializeObject<List<AbstractInterventionResult>>(Encoding.UTF8.GetString(byteContent));
            InvokeOnMainThread(() =>
            {
                interventions = (results ?? new List<AbstractInterventionResult>()).Select(r => new InterventionItemWrapper(r, this)).ToList();
                // Assigning the field back through the property runs the filter again, so the new
                // list appears under the user's current search.
                SearchString = searchString;
            });
        }

        public async void ApproveInterventionResult(AbstractInterventionResult result)
        {
            // With no operator signed in, approverId is null.
            result.approverId = AppManager.instance.settings.Operator?.id.ToString();
            await GeneralAsyncLoad(Configuration.getApproveInterventionFullURL(), result, (byteContent, silent) =>
            {
                result.approved = true;
                // the customer's order has nothing left to approve: back to where it stopped
                if (onlyOrder && interventions.All(i => i.result.approved || !i.result.approvalRequired))
                {
                    Close(this);
                }
            });
        }

        public override void SubscribeMessenger()
        {
        }
    }
}
