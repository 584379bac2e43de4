namespace Shared
{
    // The order's state as the server names it ("status":"Pending"); the order is the lifecycle order, used to sort orders.
    public enum OrderStatus
    {
        /// <summary>
        /// JSON strings such as "Active" match by member name, and numbers match by position.
        /// Renaming or reordering members changes what deserializes.
        /// </summary>
        Active,
        InProgress,
        Validated,
        Pending,
        Paid,
        Expired,
        Cancelled
    }
}
