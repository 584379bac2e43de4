/*
 * An Android job that downloads and installs an app update only between 2:30 and 3:31 local time.
 * It shows a HUD whose title tracks download progress. When the updater's OnComplete fires, the
 * job hides the HUD and reports completion through JobFinished.
 */
using System;
using Android.App.Job;
using Cirrious.CrossCore;
using com.mivalin.devices.api;
using Shared;

namespace com.mivalin.android.core
{
    [Android.App.Service(Permission = "android.permission.BIND_JOB_SERVICE")]
    public class AppUpdateJobService : JobService
    {
        /// <summary>
        /// The parameters are kept so that the completion callback can pass them to JobFinished.
        /// </summary>
        JobParameters _params;

        public override bool OnStartJob(JobParameters @params)
        {
            this._params = @params;

            TimeSpan CurrentTime = DateTime.Now.TimeOfDay;
            TimeSpan UpdatePeriodStart = new TimeSpan(2, 30, 0); //  2:30
            TimeSpan UpdatePeriodEnd = new TimeSpan(3, 31, 0); //  3:31
                                                               // if the time NOT between 2:30 AM and 3:31 AM

            if (TimeSpan.Compare(CurrentTime, UpdatePeriodStart) == -1 || TimeSpan.Compare(CurrentTime, UpdatePeriodEnd) == 1)
            {
                // Both bounds are inclusive, so 2:30:00 and 3:31:00 still run. Returning false
                // here tells the system that no work is pending.
                return false;
            }

            Mvx.Resolve<IHud>().Show("Updating...");
            String ApkUrl = LanguageUtils.LocalizedString("apkLink");
            IAppUpdater updater = Mvx.Resolve<IAppUpdater>();

            // The handler is attached before Update starts, so completion cannot be missed.
            updater.OnComplete += OnUpdateComplete;
            updater.Update(ApkUrl, (percent) => PercentChanged(percent));
            // Returning true means work continues asynchronously until OnUpdateComplete calls
            // JobFinished.
            return true;
        }

        private void OnUpdateComplete(object sender, bool e)
        {
            Mvx.Resolve<IHud>().Hide();
            // The updater's bool result is passed as the reschedule flag.
            JobFinished(_params, e);
        }

        public override bool OnStopJob(JobParameters @params)
        {
            IAppUpdater updater = Mvx.Resolve<IAppUpdater>();

            updater.OnComplete -= OnUpdateComplete;
            // Returning true asks the system to retry the job later.
            return true;
        }

        private int lastPercent;

        private void PercentChanged(int percent)
        {
            // The HUD is updated on multiples of 5 percent when the SDK check passes, and of 2
            // otherwise. With a step of 5, 37 is skipped and 40 is shown. A repeat of 40 is
            // ignored through lastPercent.
            int percentStep = VersionCheck.IsVersionSdkAbove(Android.OS.BuildVersionCodes.M) ? 5 : 2;
            //estimation of how much of a file has currently been downloaded
            if (lastPercent != percent && percent % percentStep == 0)
            {
                Mvx.Resolve<IHud>().SetTitle("Updating\n" + percent + "%");
                lastPercent = percent;
            }
        }
    }
}
