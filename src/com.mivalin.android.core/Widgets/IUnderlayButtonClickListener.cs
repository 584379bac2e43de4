/*
 * Receives the position of the row whose underlay button was tapped.
 */
namespace com.mivalin.android.core
{
    public interface IUnderlayButtonClickListener
    {
        void onClick(int pos);
    }
}
