/*
 * Registers the platform services with the MvvmCross container when constructed, so it must run
 * before anything resolves them. Most are single shared instances, while action handlers use
 * RegisterType with a factory, so each resolve builds a new one. The scanner is initialized with
 * the given license before it is registered. The dialog implementation is chosen by Android
 * version.
 */
using Cirrious.MvvmCross.ViewModels;
using Shared;
using Cirrious.CrossCore;
using Cirrious.MvvmCross;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.App;
using com.mivalin.devices.android.Scanner;
using com.mivalin.devices.api;
using Acr.UserDialogs;

namespace com.mivalin.android.core
{
	public class BaseSetup
	{
		public BaseSetup(string license = "YOUR_SCANDIT_LICENSE_KEY")
		{
			Mvx.RegisterSingleton<IMvxAppStart>(new CustomAppStart());

            // Registered as a factory, so UserDialogs.Instance is read on first resolve rather
            // than now.
            Mvx.RegisterSingleton<IUserDialogs>(() =>
            {
                return UserDialogs.Instance;
            });

			var scanner = new ScanditScanner();
			scanner.Init(license);
			Mvx.RegisterSingleton<IScanner>(scanner);

			var popupApplicationObject = new PopupApplicationObject();
			Mvx.RegisterSingleton<ISmartPopup>(popupApplicationObject);
			// One object serves both popup interfaces, so state set through one is visible through
			// the other.
			Mvx.RegisterSingleton<IPopupSource>(popupApplicationObject);
            
			Acr.UserDialogs.UserDialogsImpl alertDialog = new NewCustomUserDialog();
			// Below Lollipop, the KitKat dialog replaces the default one. Whichever instance is
			// chosen is registered as ISmartAlertDialog.
			if (VersionCheck.IsVersionSdkBelow(Android.OS.BuildVersionCodes.Lollipop))
				alertDialog = new CustomUserDialogKitKat();
			Mvx.RegisterSingleton(alertDialog as ISmartAlertDialog);

			var popup = new SmartPopup(alertDialog);

			Mvx.RegisterSingleton<IMobilePaymentService>(new VerifonePaymentService());
			Mvx.RegisterSingleton<IHud>(new HandleHud());
			Mvx.RegisterSingleton<IReleaseOrder>(new ReleaseOrder());
			Mvx.RegisterSingleton<IAppForeground>(new AppForeground());
			Mvx.RegisterSingleton<ITopNavBarView>(new DefaultTopNavBar());
			Mvx.RegisterSingleton<IChargerListener>(new DummyChargerListener());
			Mvx.RegisterSingleton<IWifiManager>(new DummyWifiManager());
			Mvx.RegisterSingleton<IAppUnloader>(new DummyAppUnload());
			Mvx.RegisterType<IGetStoreActivetiesActionHandler>(() => { return new GetStoreActivetiesActionHandler(); });
			Mvx.RegisterSingleton<IStoreActivityModelInspector>(new StoreActivityModelInspector());
			Mvx.RegisterSingleton<ISelectedStoreActivityModelInspector>(new SelectedStoreActivityModelInspector());
			Mvx.RegisterType<IOrderListActionHandler>(() => { return new OrderListActionHandler(); });
			Mvx.RegisterSingleton<IOrderListModelInspector>(new OrderListModelInspector());
			Mvx.RegisterType<IScanWaveActionHandler>(() => { return new ScanWaveActionHandler(); });
			Mvx.RegisterSingleton<IScanWaveModelInspector>(new ScanWaveModelInspector());
			Mvx.RegisterType<IOrderValidateActionHandler>(() => { return new OrderValidateActionHandler(); });
			Mvx.RegisterSingleton<IOrderValidateModelInspector>(new OrderValidateModelInspector());
			Mvx.RegisterType<IOrderRecoveryActionHandler>(() => { return new OrderRecoveryActionHandler(); });
			// This inspector is a lazy singleton: its factory runs once, on first resolve.
			Mvx.RegisterSingleton<IOrderRecoveryModelInspector>(() => { return new OrderRecoveryModelInspector(); });
			Mvx.RegisterType<IGetOrderActionHandler>(() => { return new GetOrderActionHandler(); });
		}
	}
}
