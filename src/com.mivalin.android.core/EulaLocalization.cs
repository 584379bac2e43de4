/*
 * Implements IEulaLocalization with no effect: HandleEulaLanguage leaves the given view unchanged.
 */
using Android.Views;

namespace com.mivalin.android.core
{
    public class EulaLocalization : IEulaLocalization
    {
        public void HandleEulaLanguage(View view)
        {
        }
    }
}
