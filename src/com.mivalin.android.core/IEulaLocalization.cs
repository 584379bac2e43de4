/*
 * Applies the app's language to a EULA view; Setup registers EulaLocalization.
 */
using Android.Views;

namespace com.mivalin.android.core
{
    public interface IEulaLocalization
    {
        void HandleEulaLanguage(View view);
    }
}
