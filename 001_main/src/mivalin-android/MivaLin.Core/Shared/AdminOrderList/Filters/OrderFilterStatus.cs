namespace Shared
{
    public enum OrderFilterStatus
    {
        All,
        Total,
        PendingApproval,
        FailedValidation,
        InProgress,
        Validated,
        PendingPayment,
        Paid,
        Cancelled
    }
}
