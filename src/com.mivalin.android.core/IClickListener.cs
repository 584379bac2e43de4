/*
 * Tap, long-tap and checkbox callbacks for a list row, given its position.
 */
using Android.Views;

namespace com.mivalin.android.core
{
    public interface IClickListener
    {
        void OnClick(View view, int position);
        void OnLongClick(View view, int position);
        void OnCheckedChange(View view, int position, bool isChecked);
    }
}
