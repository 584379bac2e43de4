/*
 * MvvmCross setup. It creates App, registers the service singletons once the platform is ready,
 * initialises the Zebra scanner and schedules the periodic update job.
 */
using Android.App.Job;
using Android.Content;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Droid.Platform;
using Cirrious.MvvmCross.ViewModels;
using com.mivalin.devices.android;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.android.core
{
	public class Setup : MvxAndroidSetup
	{
		public Setup(Context applicationContext) : base(applicationContext)
		{
		}

		protected override IMvxApplication CreateApp()
		{
			return new App();
		}

		protected override void InitializeLastChance()
		{
			Mvx.RegisterSingleton<IAsyncLoader>(new DemoServerAsyncLoader());
			Mvx.RegisterSingleton<ILanguageUtil>(new LanguageUtil(ApplicationContext));
			Mvx.RegisterSingleton<ILocalizationUtil>(new LocalizationUtil(ApplicationContext));
			Mvx.RegisterSingleton<IItemBarcoderUtil>(new DefaultItemBarcoderUtil());
			Mvx.RegisterSingleton<IEulaLocalization>(new EulaLocalization());
			Mvx.RegisterSingleton<IPaymentBarcodeGenerator>(new OrderIdPaymentBarcodeGenerator());
			Mvx.RegisterSingleton<IImageURLResolver>(new ImageURLResolver());
			Mvx.RegisterSingleton<IAppUpdater>(new ZebraAppUpdater());

			// BaseSetup is constructed only for the work its constructor does; the instance is not
			// kept.
			new BaseSetup();

			// The scanner is initialised with a null licence before it is registered, so anything
			// that resolves IScanner gets an instance that is already set up.
			var scanner = new ZebraScanner();
			scanner.Init(null);
			Mvx.RegisterSingleton<IScanner>(scanner);

			// hourly, so that one run falls in AppUpdateJobService's nightly window (02:30-03:31)
			var updateJob = new JobInfo.Builder(1, new ComponentName(ApplicationContext, Java.Lang.Class.FromType(typeof(AppUpdateJobService))))
				.SetPeriodic(60 * 60 * 1000)
				.Build();
			((JobScheduler)ApplicationContext.GetSystemService(Context.JobSchedulerService)).Schedule(updateJob);
		}
	}
}
