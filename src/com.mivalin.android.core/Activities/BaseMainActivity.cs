/*
 * Base for main-screen activities bound to a menu view model. Its two hooks do nothing here and
 * exist for subclasses to override.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Shared;

namespace com.mivalin.android.core
{
    public class BaseMainActivity<TViewModel> : MenuableActivity<TViewModel> where TViewModel : MenuViewModel
    {
		public virtual void addListToMainView(ArrayAdapter<int> adapter, View v, ScannedItem selectedItem) { }
		public virtual void UpdateListWithOfflineItems() { }
    }
}
