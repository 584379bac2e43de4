/*
 * Represents one status checkbox in the order list, pairing an OrderFilterStatus with a checked
 * flag and a localized title. The title can only be set through Status.
 */
namespace Shared
{
    public class OrderFilter
    {
        private OrderFilterStatus _status { get; set; }

        /// <summary>
        /// Setting Status also sets Title to the matching localized string. A status not listed in
        /// the switch leaves Title unchanged, which is null if it was never set.
        /// </summary>
        public OrderFilterStatus Status {
            get => _status;
            set
            {
                _status = value;
                switch (value)
                {
                    case OrderFilterStatus.All: Title = LanguageUtils.LocalizedString("filterAll");
                        break;
                    case OrderFilterStatus.PendingApproval: Title = LanguageUtils.LocalizedString("filterPendingApproval");
                        break;
                    case OrderFilterStatus.FailedValidation: Title = LanguageUtils.LocalizedString("filterFailedValidation");
                        break;
                    case OrderFilterStatus.InProgress: Title = LanguageUtils.LocalizedString("filterInProgress");
                        break;
                    case OrderFilterStatus.Validated: Title = LanguageUtils.LocalizedString("filterValidated");
                        break;
                    case OrderFilterStatus.PendingPayment: Title = LanguageUtils.LocalizedString("filterPendingPayment");
                        break;
                    case OrderFilterStatus.Paid: Title = LanguageUtils.LocalizedString("filterPaid");
                        break;
                    case OrderFilterStatus.Cancelled: Title = LanguageUtils.LocalizedString("filterCancelled");
                        break;
                }
            }
        }

        /// <summary>
        /// OrderListModelInspector.Filter reads this flag, and it ignores the flag on the All
        /// entry.
        /// </summary>
        public bool IsChecked { get; set; }

        public string Title { get; private set; }
    }
}
