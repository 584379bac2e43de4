/*
 * Base class for the app's view models, holding loading state, a shared HTTP client and the common
 * handling for server errors and warnings. Requests go through GeneralAsyncLoad to the resolved
 * IAsyncLoader, together with this view model. BaseReportError shows errors through ISmartPopup.
 * BaseReportWarning decodes a response header and then continues to the success handler, stops, or
 * asks the user to approve. ReturnToSplash cancels this view model's pending requests and
 * navigates to ReleaseOrderViewModel.
 */
using System;
using Cirrious.MvvmCross.ViewModels;
using System.Net;
using System.Json;
using System.Net.Http;
using Cirrious.CrossCore;
using Acr.UserDialogs;
using System.Threading;
using System.Net.NetworkInformation;
using Cirrious.CrossCore.Plugins;
using System.Threading.Tasks;
using Newtonsoft.Json;
using HtmlAgilityPack;
using Cirrious.MvvmCross.Localization;
using System.Text;
using Android.Content;
using System.Collections.Generic;
using com.mivalin.devices.api;

namespace Shared
{
    public class BaseViewModel : MvxViewModel
    {
        protected bool didCancelToken;
        /// <summary>
        /// One static client is shared by every view model, and it decompresses gzip and deflate
        /// responses automatically.
        /// </summary>
        public static HttpClient client = new HttpClient(new HttpClientHandler() {
            AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
        });

        public bool OkPressedOnSmartPopup { get; set; } = true;

        public List<CancellationTokenSource> cancelSrcs { get; set; }

        public int SecondsForTimeoutException = 15;

        private bool _isLoading;
        /// <summary>
        /// Static, so going offline in one view model is seen by all of them. BaseReportError and
        /// OperationCanceled set it, and nothing here clears it.
        /// </summary>
        public static bool isOffline;
        public bool IsLoading {
            get
            {
                return _isLoading;
            }
            // Only a real change is stored, and only a change to false calls OnLoadingComplete, so
            // setting false twice fires it once.
            set
            {
                if (value == _isLoading)
                    return;

                _isLoading = value;
                if (!_isLoading)
                    OnLoadingComplete();
            }
        }
        
        /// <summary>
        /// Writes the same field as IsLoading but never calls OnLoadingComplete.
        /// </summary>
        public bool IsLoadingByException
        {
            get
            {
                return _isLoading;
            }
            set
            {
                if (value == _isLoading)
                    return;

                _isLoading = value;
            }
        }

        protected ActionHandlerExecuter actionHandlerExecuter;

        /// <summary>
        /// Forces a garbage collection and creates a fresh ActionHandlerExecuter each time the view
        /// model starts.
        /// </summary>
        public override void Start()
        {
            base.Start();
            GC.Collect();
            actionHandlerExecuter = new ActionHandlerExecuter();
        }

        public virtual void OnLoadingComplete() { }

        /// <summary>
        /// A NetworkSmartException marks the app offline and goes through OperationCanceled first.
        /// Every exception, network or not, is then shown by ReportError.
        /// </summary>
        public virtual void BaseReportError(SmartException exception, string url, object obj,
            Action<byte[], bool> responseStreamHandler, bool silent = false) {
            if (exception is NetworkSmartException)
            {
                isOffline = true;
                OperationCanceled();
            }
            ReportError(exception);
        }

        /// <summary>
        /// These are plain substring checks. A URL containing "admin/auth", "releaseorder" or
        /// "order/push" gets a TimeOutSmartException popup and true; any other URL gets false and
        /// no popup.
        /// </summary>
        protected bool UrlExceptionContainsGeneralServices(string url)
        {
            if(url.Contains("admin/auth") || url.Contains("releaseorder") || url.Contains("order/push")) {
                Mvx.Resolve<ISmartPopup>().PopupDisplayer(new TimeOutSmartException(), this);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Recurses down to the innermost exception; an exception with no inner one is returned as
        /// it is.
        /// </summary>
        protected Exception getInnerException(Exception exception)
        {
            if (exception.InnerException == null)
                return exception;
            else
                return getInnerException(exception.InnerException);
        }

        public virtual void OnBaseReportError(Exception exception){ }

        /**
         * Handles Stability problems
         * **/

        public virtual void OperationCanceled() {
            isOffline = true;
            Mvx.Trace("276 - OperationCanceledException - User interrupted request manually");
        }

        public virtual void ReportError(SmartException exception)
        {
            Mvx.Resolve<ISmartPopup>().PopupDisplayer(exception, this);
        }

        /// <summary>
        /// Same as the overload below with no request body, since obj is null.
        /// </summary>
        public async Task<bool> GeneralAsyncLoad(string url, Action<byte[], bool> responseStreamHandler,
            bool silent = false, Action<byte[], bool> errorStreamHandler = null) {
            return await GeneralAsyncLoad(url, null, responseStreamHandler, silent, errorStreamHandler);
        }

        /// <summary>
        /// Hands the URL, body, this view model and both handlers to the resolved IAsyncLoader and
        /// returns its result.
        /// </summary>
        public async Task<bool> GeneralAsyncLoad(string url, object obj, Action<byte[], bool> responseStreamHandler = null,
            bool silent = false, Action<byte[], bool> errorStreamHandler = null) {
            var asyncLoader = Mvx.Resolve<IAsyncLoader>();            
            return await asyncLoader.GeneralAsyncLoad(this, url, obj, responseStreamHandler, silent, errorStreamHandler);
        }
        /// <summary>
        /// Requires AppManager.instance.activeOrder to be set, because its id goes into the rating
        /// URL. No response handler is passed, and because the method is async void, callers cannot
        /// await it.
        /// </summary>
        public async void AddRatingXp(double stars, string text) {

            var content = new SmartOrderRateDto();
            content.Rank = stars;
            content.Text = text;
            await GeneralAsyncLoad(Configuration.getShoppingExperienceRatingFullURL(AppManager.instance.activeOrder.id), content,
                null);
        }

        /// <summary>
        /// Any exception while reading appUser.id or activeOrder.id, such as either one being null,
        /// sends the app to the splash screen through IReleaseOrder and returns false.
        /// </summary>
        protected bool CheckAppUserIsActive(string viewModel)
        {
            try
            {
                Mvx.Trace($"{viewModel}: AppUser id- {AppManager.instance.appUser.id}");
                Mvx.Trace($"{viewModel}: ActiveOrder id- {AppManager.instance.activeOrder.id}");
                return true;
            }
            catch
            {
                Mvx.Trace($"App user in {viewModel} is null\nGoing to splash screen");
                Mvx.Resolve<IReleaseOrder>().ShowSplashScreen();
                return false;
            }
        }

        /// <summary>
        /// Records that a cancellation happened so that subclasses can check didCancelToken.
        /// </summary>
        public void cancelToken(CancellationTokenSource s) {
            s.Cancel();
            didCancelToken = true;
        }

        /// <summary>
        /// Decodes the body as UTF-8 JSON, builds a SmartException from its header, and returns
        /// ReportWarning's answer on whether the caller may go on.
        /// </summary>
        public bool BaseReportWarning(Action<byte[], bool> responseStreamHandler,
            Action<byte[], bool> errorStreamHandler, byte[] byteContent, bool silent)
        {
            string content = Encoding.UTF8.GetString(byteContent);
            SmartException smartException = DeserializeSmartExceptionFromHeaderResponse(content);
            return ReportWarning(smartException, responseStreamHandler, errorStreamHandler, byteContent, silent);
        }

        protected virtual bool ReportWarning(SmartException smartException,
            Action<byte[], bool> responseStreamHandler, Action<byte[], bool> errorStreamHandler, byte[] byteContent,
            bool silent)
        {

            // Returns true only for Warning, Info and any level not listed here. Example: a
            // Warning shows its popup and returns true at once; when the popup's callback runs, it
            // calls the success handler and stores the code as a key set to true in AppManager's
            // extra attributes.
            switch (smartException.level)
            {
                case ExceptionLevel.Error:
                    Mvx.Resolve<ISmartPopup>().PopupDisplayer(smartException, this, (obj) => {});
                    return false; //when there is an error return false
                case ExceptionLevel.Warning:
                case ExceptionLevel.Info:
                    Mvx.Resolve<ISmartPopup>().PopupDisplayer(smartException, this, (obj) => {
                        responseStreamHandler?.Invoke(byteContent, silent);
                        AppManager.instance.AddObjectToAdditionalAttributes($"{smartException.code}", true);
                    });
                    break; //create notification and continue by the same way
                case ExceptionLevel.Approve:
                    // Approve asks for confirmation: yes runs the success handler and records the
                    // code in the same way, and no runs the error handler. The method returns
                    // false without waiting for the answer.
                    Mvx.Resolve<ISmartPopup>().ConfirmDisplayer(obj => {
                        if (obj)
                        {
                            responseStreamHandler?.Invoke(byteContent, silent);
                            AppManager.instance.AddObjectToAdditionalAttributes($"{smartException.code}", true);
                        }
                        else
                        {
                            errorStreamHandler?.Invoke(byteContent, silent);
                        }
                    }, smartException, this);
                    return false; //when there is a need to approve and user flow is stuck, return false
            }

            return true;
            
        }

        /// <summary>
        /// code and level are nullable and read with .Value, so a header missing either one throws
        /// InvalidOperationException, and header itself must be present.
        /// </summary>
        private SmartException DeserializeSmartExceptionFromHeaderResponse(string content)
        {
            BaseResponse baseResponse = JsonConvert.DeserializeObject<BaseResponse>(content);
            return new SmartException()
            {
                code = baseResponse.header.code.Value,
                level = baseResponse.header.level.Value,
                message = baseResponse.header.message,
                description = baseResponse.header.description
            };
        }

        /// <summary>
        /// Has an event-handler signature. ReleaseOrderViewModel ignores the call,
        /// SplashScreenViewModel cancels its pending requests but stays, and every other view model
        /// cancels its requests and navigates to ReleaseOrderViewModel.
        /// </summary>
        public void ReturnToSplash(object sender, EventArgs e)
        {
            Mvx.Trace($"Mivalin - ReturnToSplash - on {this}");
            if (this is ReleaseOrderViewModel)
                return;

            cancelSrcs?.ForEach(cancelToken);

            if (this is SplashScreenViewModel)
                return;

            ShowViewModel<ReleaseOrderViewModel>();
        }
    }   
}
