/*
 * These are the row kinds of the admin order list. Their int values serve as RecyclerView view
 * types.
 */
namespace com.mivalin.android.core
{
    public enum AdminCellTypes
    {
        Title,
        Status
    }
}
