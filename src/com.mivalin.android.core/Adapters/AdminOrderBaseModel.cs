/*
 * This abstract root lets one list hold both title and status row models.
 */
namespace com.mivalin.android.core
{
    public abstract class AdminOrderBaseModel
    {
        protected AdminOrderBaseModel() {}
    }
}
