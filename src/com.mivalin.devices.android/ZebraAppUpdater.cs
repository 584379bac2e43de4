/*
 * Downloads an APK over HTTP to a fixed path in the Download folder, then installs it by applying
 * a device profile through the EMDK ProfileManager. The result is reported through OnComplete.
 * Update requests the EMDK manager and starts an AsyncDownloader in the same call. The manager
 * arrives later in OnOpened and is held in emdkManager, and the downloader calls Upgrade when it
 * finishes. Upgrade takes the profile manager from that EMDK instance, runs a profile chosen by
 * SdkInt, releases the manager through OnClosed and then raises OnComplete with the result.
 */
using System;
using System.Xml;
using Android.OS;
using com.mivalin.devices.api;
using Java.IO;
using Java.Lang;
using Java.Net;
using Symbol.XamarinEMDK;

namespace com.mivalin.devices.android
{
    public class ZebraAppUpdater :
        Java.Lang.Object,
        IAppUpdater,
        EMDKManager.IEMDKListener
    {

        /// <summary>
        /// Raised once per Upgrade with the updater as sender. The value is true only when the
        /// download succeeded, the profile returned CheckXml and an XmlReader could be created over
        /// its status string.
        /// </summary>
        public EventHandler<bool> OnComplete { get; set; }

        private ProfileManager profileManager;
        private EMDKManager emdkManager;
        

        /// <summary>
        /// percentChanged receives whole percentages from the download, and only when the server
        /// reports a content length. EMDK setup and the download run at the same time, so the
        /// install step depends on OnOpened having stored the manager before the download finishes.
        /// </summary>
        public void Update(string sourceUrl, Action<int> percentChanged = null)
        {
            EMDKManager.GetEMDKManager(Android.App.Application.Context, this);
            AsyncDownloader asyncDownloader = new AsyncDownloader();
            asyncDownloader.Execute(sourceUrl, downloadDestinationFullPath, Upgrade, percentChanged);
        }

       

        /// <summary>
        /// Path the APK is written to: below Android M (API 23) it is under /internal, and from M
        /// on it is under the primary external storage.
        /// </summary>
        private string downloadDestinationFullPath
        {
            get
            {
                if (Build.VERSION.SdkInt < BuildVersionCodes.M)
                {
                    return "/internal/Download/Mivalin.apk";
                }
                else
                {
                    return "/storage/emulated/0/Download/Mivalin.apk";
                }
            }
        }

        /// <summary>
        /// Name of the EMDK profile applied after the download, chosen by whether the device runs
        /// below Android M. The profile is looked up on the device by this name.
        /// </summary>
        private string profileName
        {
            get
            {
                if (Build.VERSION.SdkInt < BuildVersionCodes.M)
                {
                    return "AppUpdater";
                }
                else
                {
                    return "OreoAppUpdater";
                }
            }
        }

        /// <summary>
        /// Releases and forgets the EMDK manager. Upgrade also calls this directly, so each update
        /// releases the manager it requested. A second call does nothing because the field is null
        /// by then.
        /// </summary>
        public void OnClosed()
        {
            if (emdkManager != null)
            {
                emdkManager.Release();
                emdkManager = null;
            }
        }

        public void OnOpened(EMDKManager emdkManager)
        {
            this.emdkManager = emdkManager;
        }

        private void Upgrade(bool downloadSucceed)
        {
            bool result = true;
            if (downloadSucceed)
            {
               
                // If OnOpened has not run yet, emdkManager is null, the cast yields null and the
                // update is reported as failed.
                profileManager = (ProfileManager)emdkManager?.GetInstance(EMDKManager.FEATURE_TYPE.Profile);
                if (profileManager == null)
                {
                    result = false;
                }
                // Runs the profile with the Set flag and a one-element array holding null as extra
                // data. A null profile manager leaves results null.
                EMDKResults results = profileManager?.ProcessProfile(profileName, ProfileManager.PROFILE_FLAG.Set, new string[1]);
                // CheckXml is the only status treated as success; the profile's details come back
                // as XML in StatusString.
                if (results == null || results.StatusCode != EMDKResults.STATUS_CODE.CheckXml)
                {
                    System.Console.WriteLine("Emdk updater failure, status code is not CheckXml");
                    result = false;
                }
                try
                {
                    if (result)
                    {
                        // Reached only when result is still true, so results is non-null here. The
                        // reader is created over StatusString but nothing is read from it, and an
                        // exception during creation sets the result to false.
                        using (XmlReader xmlReader = XmlReader.Create(new System.IO.StringReader(results.StatusString)))
                        {
                            result = true;
                        }
                    }
                }
                catch
                {
                    System.Console.WriteLine("Emdk updater failure, Failed to create XML");
                    result = false;
                }
            }
            else
            {
                System.Console.WriteLine("Emdk updater failure, File not found");
                result = false;   
            }

            // The manager is released before OnComplete runs, on success and failure alike, so
            // handlers see it already freed.
            OnClosed();
            OnComplete?.Invoke(this, result);
        }
        

        /// <summary>
        /// AsyncTask whose background step downloads to a file and returns the path, or null on
        /// failure. Its main-thread post step turns that into a bool for the onPostExecute
        /// callback.
        /// </summary>
        internal class AsyncDownloader : AsyncTask<string, int, string>
        {
            Action<bool> onPostExecute;
            Action<int> onPercentChanged;

            /// <summary>
            /// The callbacks are stored before Execute because RunInBackground and OnPostExecute
            /// read them. The parameters are passed as [url, destination].
            /// </summary>
            public void Execute(string sourceUrl, string destinationFullPath, Action<bool> onPostExecute, Action<int> onPercentChanged)
            {
                this.onPostExecute = onPostExecute;
                this.onPercentChanged = onPercentChanged;
                Execute(new string[] { sourceUrl, destinationFullPath });
            }

            protected override void OnPreExecute()
            {
                base.OnPreExecute();
                System.Console.WriteLine("Apk download started");

            }

            /// <summary>
            /// A Java exception, such as a malformed URL or an I/O error, is logged and mapped to
            /// null, which OnPostExecute reports as false.
            /// </summary>
            protected override string RunInBackground(params string[] @params)
            {
                try
                {
                    URL sourceURL = new URL(@params[0]);
                    string destinationPath = @params[1];
                    return Download(sourceURL, destinationPath);
                }
                catch (Java.Lang.Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                    return null;
                }

            }

            protected override void OnProgressUpdate(params int[] values)
            {
                base.OnProgressUpdate(values);
                // Only the first published value is used; Download publishes one percentage per
                // call.
                int progress = values[0];
                onPercentChanged?.Invoke(progress);
            }

            protected override void OnPostExecute(string result)
            {
                base.OnPostExecute(result);

                System.Console.WriteLine("Apk download finished");
                // A null result comes from a 404 response or from a Java exception in the
                // background step.
                if (result == null)
                {
                    onPostExecute(false);
                    return;
                }
                onPostExecute(true);
            }

            /// <summary>
            /// Copies the response body to destinationFullPath in 1 KB chunks and returns that
            /// path. A 404 returns null before the file is created; any other status code goes on
            /// to the copy.
            /// </summary>
            string Download(URL sourceUrl, string destinationFullPath)
            {
                byte[] buf = new byte[1024];
                long total = 0;

                HttpURLConnection httpServerConnection = (HttpURLConnection)sourceUrl.OpenConnection();
                httpServerConnection.Connect();

                if (httpServerConnection.ResponseCode == HttpStatus.NotFound)
                {
                    return null;
                }

                // ContentLength is -1 when the server sends no length, which turns off progress
                // reporting below.
                int length = httpServerConnection.ContentLength;

                // FileOutputStream creates the file at this path, or overwrites it if it exists.
                OutputStream output = new FileOutputStream(destinationFullPath);
                InputStream input = new BufferedInputStream(sourceUrl.OpenStream(), 8192);

                int len = input.Read(buf);

                while (len != -1)
                {
                    total += len;
                    // writing data to file
                    output.Write(buf, 0, len);
                    len = input.Read(buf);
                    // publishing the progress....
                    if (length != -1)
                    {
                        // Example: length 4096 and total 1024 give 0.25, so percent is 25. The int
                        // cast truncates, so 1023 of 4096 gives 24.
                        float downloadedFraction = (float)total / length;
                        int percent = (int)(downloadedFraction * 100);
                        PublishProgress(percent);
                    }
                }
                // flushing output
                output.Flush();

                // closing streams
                output.Close();
                input.Close();

                return destinationFullPath;
            }
        }

    }

}
