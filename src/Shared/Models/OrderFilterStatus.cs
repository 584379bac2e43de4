namespace Shared
{
    public enum OrderFilterStatus
    {
        /// <summary>
        /// Total shares this value, so a switch cannot label both All and Total.
        /// </summary>
        All,
        Total = All, // the filter adapter's name for the view model's "All" row
        PendingApproval,
        FailedValidation,
        InProgress,
        Validated,
        PendingPayment,
        Paid,
        Cancelled
    }
}
