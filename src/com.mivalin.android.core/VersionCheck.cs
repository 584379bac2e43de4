/*
 * Compares the running SDK level with a given version and builds alert dialogs themed to match it.
 */
using Android.App;
using Android.App.Usage;
using Android.Content;
using Android.Support.V4.App;
using Android.OS;
using static Android.OS.Build;
using static Android.OS.Build.VERSION;

namespace com.mivalin.android.core
{
    public class VersionCheck
    {
        public static bool IsVersionSdkAbove(BuildVersionCodes minVersion)
        {
            // Inclusive: an equal level counts as above.
            return SdkInt >= minVersion;
        }

        public static bool IsVersionSdkBelow(BuildVersionCodes maxVersion)
        {
            return SdkInt < maxVersion;
        }

		public static AlertDialog CreateDialog(Activity activity)
		{
			AlertDialog.Builder builder;
			// Lollipop and later, such as SDK 21 or 28, get the Material light alert theme; older
			// levels fall back to Holo light.
			if (VersionCheck.IsVersionSdkAbove(Android.OS.BuildVersionCodes.Lollipop))
				builder = new AlertDialog.Builder(activity, Android.Resource.Style.ThemeMaterialLightDialogAlert);
			else
				builder = new AlertDialog.Builder(activity, AlertDialog.ThemeHoloLight);

			return builder.Create();
		}
    }
}
