using Android.App;
using Android.Content.PM;
using Shared;

namespace com.mivalin.android.core
{
    // Shown while ReleaseOrderViewModel releases the order (device docked on its charger), before the splash screen.
    [Activity(Label = "ReleaseOrderView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ReleaseOrderView : BaseView<ReleaseOrderViewModel>
    {
    }
}
