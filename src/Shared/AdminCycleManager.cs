/*
 * Static helpers for the admin session. One checks whether more than one store activity is loaded.
 * Another opens store selection to begin sign-in. A third signs out by clearing the authenticated
 * flag and operator that the admin sign-in handler sets, then notifies the localization utility.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Views;

namespace Shared
{
    public class AdminCycleManager
    {
        public static bool HasMultipleStores()
        {
            IStoreActivityModelInspector storeActivityModelInspector = Mvx.Resolve<IStoreActivityModelInspector>();
            // A missing inspector or list counts as a single store, so the result is false.
            if (storeActivityModelInspector == null || storeActivityModelInspector.StoreActivities == null) return false;
            return storeActivityModelInspector.StoreActivities.Count > 1;
        }

        public static void SignIn()
        {
            IMvxViewDispatcher dispatcher = Mvx.Resolve<IMvxViewDispatcher>();
            dispatcher.ShowViewModel(MvxViewModelRequest<AdminStoreSelectionViewModel>.GetDefaultRequest());
        }
        
        public static void SignOut()
        {
            AppManager.instance.settings.IsAuthenticated = false;
            AppManager.instance.settings.Operator = null;
            Mvx.Resolve<ILocalizationUtil>().SignInCompleted();
        }
    }
}
