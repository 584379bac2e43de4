/*
 * Splash screen that runs sign-in as a chain of requests, each started from the previous response
 * handler. First the user signs in, then the mobile configuration is loaded into AppConfiguration,
 * then the user's active order is looked up. Once the order lookup succeeds, MoveForward hides the
 * HUD and passes control to ILocalizationUtil unless the cancel flag is set. Network errors set
 * the offline flag and offer a retry through OperationCanceled, which reloads via IReleaseOrder.
 * Other errors go to ReportError, which sends incompatible-version errors to the market screen and
 * shows the retry prompt for the rest.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using com.mivalin.devices.api;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace Shared
{
    public class SplashScreenViewModel : BaseViewModel
    {
        private bool _splashScreenComplete;

        public SplashScreenViewModel()
        {
            SplashScreenComplete = false;
        }

        /// <summary>
        /// A plain flag with no change notification. It is set to true only after the order lookup
        /// response has been stored.
        /// </summary>
        public bool SplashScreenComplete
        {
            get
            {
                return _splashScreenComplete;
            }
            set
            {
                _splashScreenComplete = value;
            }
        }
            
        public override void OnBaseReportError(Exception exception)
        {
            // Sets IsLoading to true before the base handler runs.
            IsLoading = true;
            base.OnBaseReportError(exception);
        }

        public override void OnLoadingComplete()
        {
            base.OnLoadingComplete();
        }

        public IMvxCommand GoSettings
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ShowViewModel<SettingsViewModel>();
                });
            }
        }
        public async Task<bool> signIn(AppUser appUser)
        {
            // Clears any earlier cancellation so this run can reach MoveForward.
            didCancelToken = false;
            SignInRequest request = new SignInRequest(appUser.uuid, appUser.profile);
            Mvx.Resolve<IHud>().Show("");       
            // Clears configurations before signing in, so only those loaded by getConfig in this
            // run remain.
            AppConfiguration.Instance.CleanConfigurations();
            // The true argument is passed to every request in the chain. Each later step starts
            // only from the previous step's success handler.
            return await GeneralAsyncLoad(Configuration.getCustomerSignInFullUrl(), request, SignInProcessResponse,true);
        }

        #region Network Responses
        private async void SignInProcessResponse(byte[] byteContent, bool silent)
        {
            string responseAsString = System.Text.Encoding.UTF8.GetString(byteContent);
            AppUserResponse userResponse = JsonConvert.DeserializeObject<AppUserResponse>(responseAsString);
            AppUser appUser = userResponse.appUser;
            AppManager.instance.appUser = appUser;
            // The config request starts only after the app user is stored, because the order
            // lookup that follows reads the user's id.
            await getConfig();
        }

        private async Task getConfig()
        {
            // The configuration category sent in the request.
            string category = "mobile_category";
            await GeneralAsyncLoad(Configuration.getConfigByCategory(), category, getConfigProcessResponse, true);
        }

        private async void getConfigProcessResponse(byte[] byteContent, bool silent)
        {
            string responseAsString = System.Text.Encoding.UTF8.GetString(byteContent);
            System.Collections.Generic.List<AppConfig> configurations = JsonConvert.DeserializeObject<System.Collections.Generic.List<AppConfig>>(responseAsString);
            // Each entry is added through AppConfiguration.AddConfig, which handles any
            // duplicates.
            foreach (AppConfig config in configurations)
            {
                AppConfiguration.Instance.AddConfig(config);
            }
            // Runs after every config has been added, so later code finds the configuration
            // complete.
            await OrderLookup(AppManager.instance.appUser.id);
        }

        private async Task OrderLookup(long userId)
        {
            OrderLookupRequest request = new OrderLookupRequest(userId);
            await GeneralAsyncLoad(Configuration.getOrderLookupFullUrl(), request, OrderLookupProcessResponse, true);
        }

        private void OrderLookupProcessResponse(byte[] byteContent, bool silent)
        {
            string responseAsString = System.Text.Encoding.UTF8.GetString(byteContent);
            OrderResponse orderResponse = JsonConvert.DeserializeObject<OrderResponse>(responseAsString); 
            SmartOrder order = orderResponse.order;
            AppManager.instance.activeOrder = order;
            // Set before MoveForward, so the flag is true even when a cancellation stops the move
            // forward.
            SplashScreenComplete = true;
            MoveForward();
        }
        #endregion

        private void MoveForward()
        {
            Mvx.Resolve<IHud>().Hide();
            // A cancellation stops this run once and then resets the flag, so the next sign-in can
            // continue.
            if (didCancelToken)
            {
                Mvx.Trace("Mivalin - SplashScreen - does not move foreward, token cancelled");
                didCancelToken = false;
                return;
            }
            ILocalizationUtil localizationUtil = Mvx.Resolve<ILocalizationUtil>();
            localizationUtil.SignInCompleted();
        }

        public  void UpdateEulaLanguageBtn()
        {            
            ILocalizationUtil localizationUtil = Mvx.Resolve<ILocalizationUtil>();
            localizationUtil.ChangeEulaLanguage();
        }

        public override void ReportError(SmartException exception)
        {
            IsLoading = true;
            // The popups are shown on the main thread, because this method may be called from a
            // network callback.
            InvokeOnMainThread(() =>
            {
                var tcs = new TaskCompletionSource<bool>();

                // Only incompatible-client-version errors lead to the market screen. All other
                // errors lead to the retry prompt.
                if (exception.code == SmartException.IncompatibleClientVersionExceptionCode)
                {
                    upgradeVersion.Execute(exception);
                }
                else
                {
                    ipChange();
                }
            });
        }

        IMvxCommand upgradeVersion
        {
            get
            {
                return new MvxCommand<SmartException>((exception) =>
                {
                    // The confirm popup shows the version exception. If the user confirms,
                    // MarketViewModel opens. If the user declines, nothing happens.
                    Mvx.Resolve<ISmartPopup>().ConfirmDisplayer((result) =>
                    {
                        TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
                        tcs.TrySetResult(result);
                        if (result)
                        {

                            ShowViewModel<MarketViewModel>();
                        }

                    }, exception, this);
                }
                );
            }
            // The empty setter makes assignment a no-op, so each read builds a new command.
            set { }
        }

        public override void BaseReportError(SmartException exception, string url, object obj, Action<byte[], bool> responseStreamHandler, bool silent = false)
        {
            Mvx.Resolve<IHud>().Hide();
            // A cancelled run also swallows its first error and resets the flag.
            if (didCancelToken)
            {
                didCancelToken = false;
                return;
            }
            // Network failures mark the whole app as offline through the static flag before the
            // retry prompt appears.
            if (exception is NetworkSmartException)
            {
                BaseViewModel.isOffline = true;
                OperationCanceled();
            }
            else
            {
                this.ReportError(exception);
            }
        }

        public override void OperationCanceled()
        {
            // Localized retry and cancel buttons. Retry calls Reload, and cancel does nothing.
            Mvx.Resolve<ISmartPopup>().ConfirmDisplayer((result) =>
            {
                if (result)
                {
                    Reload();
                }
            }, new NetworkTryAgainSmartException(), this, LanguageUtils.LocalizedString("tryAgain"), LanguageUtils.LocalizedString("cancel")
            );
        }
        private void ipChange()
        {
 
            OperationCanceled();
        }

        /// <summary>
        /// Virtual so that subclasses can choose how to restart. By default the registered
        /// IReleaseOrder shows the splash screen again.
        /// </summary>
        protected virtual void Reload()
        {
            Mvx.Resolve<IReleaseOrder>().ShowSplashScreen();
        }
    }
}
