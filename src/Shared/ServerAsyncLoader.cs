/*
 * Performs one HTTP call for a view model and turns the outcome into either a handler call or a
 * reported SmartException. GeneralAsyncLoad registers a cancellation source on the view model and
 * shows the HUD unless silent. It then sends a GET or JSON POST on the shared BaseViewModel.client
 * with a timeout and passes the response to BaseProcessResponse. That method takes its status from
 * the JSON header when present, otherwise from the HTTP code. It then calls the success handler,
 * defers to the view model's warning handling, or throws. Any exception ends in the catch, which
 * maps it to a SmartException and reports it through BaseReportError.
 */
using Cirrious.CrossCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Shared
{
    public class ServerAsyncLoader : IAsyncLoader
    {
        public async Task<bool> GeneralAsyncLoad(BaseViewModel viewModel, string url, object obj, Action<byte[], bool> responseStreamHandler, bool silent = false, Action<byte[], bool> errorStreamHandler = null)
        {
            DateTime start = DateTime.Now;
            // Parts are not zero-padded, so 09:05:07 is logged as "9:5.7".
            var time = start.Hour + ":" + start.Minute + "." + start.Second;

            Mvx.Trace("START - " + time + " - " + url);
            if (viewModel.cancelSrcs == null) { viewModel.cancelSrcs = new List<CancellationTokenSource>(); }
            viewModel.IsLoading = true;

            CancellationTokenSource cancelSrc = new CancellationTokenSource();
            viewModel.cancelSrcs.Add(cancelSrc);

            var appForeground = Mvx.Resolve<IAppForeground>();

            var hud = Mvx.Resolve<IHud>();
            if (!silent) { hud.Show(""); }

            HttpResponseMessage httpResponseMessage = null;
            try
            {
                // The validation callback is process-wide and reassigned on every call; it accepts
                // a certificate only when there are no SSL policy errors.
                ServicePointManager.ServerCertificateValidationCallback = (message, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };

                // The timeout is SecondsForTimeoutException seconds. When it fires, the pending
                // request is cancelled and the catch maps the cancellation to
                // TimeOutSmartException.
                cancelSrc.CancelAfter(TimeSpan.FromSeconds(viewModel.SecondsForTimeoutException));
                // The header is added to the shared client once; later calls find it and skip
                // adding it.
                if (!BaseViewModel.client.DefaultRequestHeaders.Contains("Accept-Encoding"))
                    BaseViewModel.client.DefaultRequestHeaders.TryAddWithoutValidation("Accept-Encoding", "gzip, deflate, sdch");

                // A non-null obj selects a POST with obj serialized as UTF-8 JSON; a null obj
                // selects a GET.
                if (obj != null)
                {//Send Data on POST

                    var requestContent = new StringContent(JsonConvert.SerializeObject(obj), Encoding.UTF8, "application/json");
                    requestContent.Headers.TryAddWithoutValidation("Accept-Encoding", "gzip, deflate, sdch");
                    httpResponseMessage = await BaseViewModel.client.PostAsync(url, requestContent, cancelSrc.Token);
                }
                else
                {//Get Data
                    httpResponseMessage = await BaseViewModel.client.GetAsync(url, cancelSrc.Token);
                }

                var res = await BaseProcessResponse(
                    responseStreamHandler,
                    errorStreamHandler,
                    httpResponseMessage,
                    silent,
                    viewModel);

                // Reached only when processing did not throw. An Error status or a failed HTTP
                // code throws and lands in the catch instead.
                BaseViewModel.isOffline = false;
                viewModel.IsLoading = false;
                if (!silent) { hud.Hide(); }

                time = DateTime.Now.Hour + ":" + DateTime.Now.Minute + "." + DateTime.Now.Second;
                // Elapsed time is the tick difference from start, truncated to whole milliseconds.
                Mvx.Trace("FINISH - " + time + " - " + url + " TOTAL: " + (long)new TimeSpan((DateTime.Now.Ticks - start.Ticks)).TotalMilliseconds + "ms");
                return res;
            }
            catch (Exception e)
            {
                if (!silent) { hud.Hide(); }

                // A SmartException thrown during processing passes through this mapping unchanged.
                var smartException = GenerateSmartExceptionFromException(e);

                time = DateTime.Now.Hour + ":" + DateTime.Now.Minute + "." + DateTime.Now.Second;
                Mvx.Trace("FINISH With Errors - " + time + " - " + url + " TOTAL: " + (long)new TimeSpan((DateTime.Now.Ticks - start.Ticks)).TotalMilliseconds + "ms");

                viewModel.IsLoadingByException = false;
                Mvx.Error(smartException.Message);
                Mvx.Error(smartException.StackTrace);

                // The url, payload and handler go to BaseReportError along with the mapped
                // exception, and false is returned.
                viewModel.BaseReportError(smartException, url, obj, responseStreamHandler, silent);
                return false;
            }
            finally
            {
                // Runs on success and failure alike; the response is null when none was received.
                if (httpResponseMessage != null) { httpResponseMessage.Dispose(); }
            }
        }
        private void EnsureSuccessStatusCode(HttpResponseMessage httpResponseMessage, string content)
        {
            var httpCode = httpResponseMessage.StatusCode;
            // Any 2xx code returns at once. Otherwise the body is tried as a serialized
            // SmartException first, then the HTTP code is mapped.
            if (httpCode == HttpStatusCode.OK || httpResponseMessage.IsSuccessStatusCode)
            {
                return;
            }

            var ex = DeserializeSmartException(httpResponseMessage, content);
            // For a non-2xx code the fallback mapping always yields an exception, so this method
            // then throws.
            if (ex == null)
            {
                return;
            }

            throw ex;
        }

        private async Task<bool> BaseProcessResponse(
            Action<byte[], bool> responseStreamHandler,
            Action<byte[], bool> errorStreamHandler,
            HttpResponseMessage httpResponseMessage,
            bool silent,
            BaseViewModel viewModel)
        {
            var byteContent = await httpResponseMessage.Content.ReadAsByteArrayAsync();
            var content = System.Text.Encoding.UTF8.GetString(byteContent);

            // A null status means the body is not a JSON BaseResponse with a header, such as a
            // bare number or an empty body. The HTTP code then decides, and the full bytes still
            // go to the success handler.
            var status = GenerateStatusFromResponse(content);
            if (!status.HasValue)
            {
                EnsureSuccessStatusCode(httpResponseMessage, content);
                HandleOkStatusCode(responseStreamHandler, byteContent, silent);
                return true;
            }

            if (status.HasValue)
            {
                // Any status value other than these three returns true without calling a handler.
                switch (status.Value)
                {
                    case ResponseStatus.Ok:
                        HandleOkStatusCode(responseStreamHandler, byteContent, silent);
                        break;
                    case ResponseStatus.Warning:
                        // The view model decides the outcome, and its result becomes this call's
                        // return value.
                        return HandleWarningStatusCode(responseStreamHandler, errorStreamHandler, httpResponseMessage, content, byteContent, silent, viewModel);
                    case ResponseStatus.Error:
                        // DeserializeSmartExceptionFromHeaderResponse never returns null, so an
                        // Error status always throws here, and GeneralAsyncLoad's catch reports
                        // it.
                        HandleErrorStatus(httpResponseMessage, content);
                        return false;
                }
            }
            return true;
        }

        private ResponseStatus? GenerateStatusFromResponse(string content)
        {
            BaseResponse baseResponse;
            ResponseStatus? result;
            try
            {
                baseResponse = JsonConvert.DeserializeObject<BaseResponse>(content);
                if (baseResponse == null || baseResponse.header == null)
                {
                    result = null;
                }
                else
                {
                    result = baseResponse.header.status;
                }
            }
            catch
            {
                // Parse failures count as "no status" rather than as errors.
                result = null;
            }
            return result;
        }

        private void HandleOkStatusCode(Action<byte[], bool> responseStreamHandler, byte[] byteContent, bool silent)
        {
            // A null handler means the caller wants no body; the call still counts as successful.
            if (responseStreamHandler == null) { return; }
            responseStreamHandler(byteContent, silent);
        }

        private bool HandleWarningStatusCode(
            Action<byte[], bool> responseStreamHandler,
            Action<byte[], bool> errorStreamHandler,
            HttpResponseMessage httpResponseMessage,
            string content,
            byte[] byteContent,
            bool silent,
            BaseViewModel viewModel)
        {
            return viewModel.BaseReportWarning(responseStreamHandler, errorStreamHandler, byteContent, silent);
        }

        private void HandleErrorStatus(HttpResponseMessage httpResponseMessage, string content)
        {
            var ex = DeserializeSmartExceptionFromHeaderResponse(httpResponseMessage, content);
            if (ex == null)
            {
                return;
            }
            throw ex;
        }

        private SmartException DeserializeSmartExceptionFromHeaderResponse(HttpResponseMessage httpResponseMessage, string content)
        {
            try
            {
                var exceptionMessageJson = JsonConvert.DeserializeObject<BaseResponse>(content);
                // code and level are read with .Value, so a header lacking either throws and falls
                // to the catch below.
                var exception = new SmartException
                {
                    code = exceptionMessageJson.header.code.Value,
                    level = exceptionMessageJson.header.level.Value,
                    message = exceptionMessageJson.header.message,
                    description = exceptionMessageJson.header.description
                };
                return exception;
            }
            catch
            {
                // Falls back to mapping the HTTP code, and to GeneralSmartException when that code
                // is a success, so a non-null exception is always returned.
                return GenerateSmartExceptionFromResponse(httpResponseMessage) ?? new GeneralSmartException();
            }
        }

        private SmartException DeserializeSmartException(HttpResponseMessage httpResponseMessage, string content)
        {
            try
            {
                var response = JsonConvert.DeserializeObject<SmartException>(content);
                // A body that deserializes to null, such as an empty one, also falls back to the
                // HTTP code.
                return response ?? GenerateSmartExceptionFromResponse(httpResponseMessage);
            }
            catch
            {
                return GenerateSmartExceptionFromResponse(httpResponseMessage);
            }

        }

        private SmartException GenerateSmartExceptionFromResponse(HttpResponseMessage httpResponseMessage)
        {
            try
            {
                // The library method throws only for a non-2xx code, and that exception is mapped;
                // a success code yields null.
                httpResponseMessage.EnsureSuccessStatusCode();
            }
            catch (Exception exception)
            {
                return GenerateSmartExceptionFromException(exception);
            }

            return null;
        }

        private SmartException GenerateSmartExceptionFromException(Exception exception)
        {
            // SmartExceptions pass through; anything else is classified by its innermost
            // exception.
            if (exception is SmartException) { return (exception as SmartException); }

            var innerException = getInnerException(exception);
            SmartException smartException;
            // Network and cancellation failures count as timeouts, so a cancellation with no inner
            // exception gives TimeOutSmartException; everything else becomes
            // GeneralSmartException.
            if (innerException is System.Net.Sockets.SocketException ||
                innerException is System.OperationCanceledException || innerException is System.Net.WebException)
            {
                smartException = new TimeOutSmartException();
            }
            else
            {
                smartException = new GeneralSmartException();
            }

            return smartException;
        }

        private Exception getInnerException(Exception exception)
        {
            // Follows InnerException to the last link, so an HttpRequestException wrapping a
            // WebException returns the WebException.
            if (exception.InnerException == null)
            {
                return exception;
            }
            return getInnerException(exception.InnerException);
        }
    }
}
