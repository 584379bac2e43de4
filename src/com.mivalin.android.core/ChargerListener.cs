/*
 * Watches battery broadcasts and turns changes between charging and not charging into OnEntered
 * and OnReleased events. Register subscribes to battery-changed intents and keeps the intent it
 * returns, which IsCharging uses until a first status arrives. OnReceive runs under a lock on
 * AppManager.instance, drops repeated statuses and lets one change through per 1.1 second window.
 * A change inside the window is deferred on a background thread and replaced if a different status
 * arrives first. If OnEntered has no handler yet, another thread waits 1.5 seconds before raising
 * it.
 */
using System;
using Android.Content;
using Android.App;
using Android.OS;
using Cirrious.CrossCore;
using Cirrious.MvvmCross;
using System.Threading;
using Shared;
using Android.Content.Res;

namespace com.mivalin.android.core
{
    public class ChargerListener : BroadcastReceiver, IChargerListener
    {
        private Intent batteryStatus;
        private BatteryStatus lastStatus;

        /// <summary>
        /// Minimum spacing between directly handled changes. It is also the delay used for a
        /// deferred change.
        /// </summary>
        private TimeSpan changeStatusMinGap = TimeSpan.FromSeconds(1.1);
        /// <summary>
        /// End of the current quiet window. A change after this time is handled at once and starts
        /// a new window.
        /// </summary>
        private DateTime maxChangeStatusTime;
        private bool isWaiting;
        private Thread waitingThread;
        private bool onEnterWaiting;
        private Thread onEnteredThread;

        public EventHandler OnReleased { get; set; }
        public EventHandler OnEntered { get; set; }

        public bool IsCharging()
        {
            bool result = false;
            // lastStatus stays 0 until OnReceive stores a status, so until then the plug type from
            // the intent kept by Register decides.
            if (lastStatus != 0)
            {
                result =
                    lastStatus == BatteryStatus.Charging
                    || lastStatus == BatteryStatus.Full;
            }
            else
            {
                // -1 means the intent carried no plug extra, which counts as not charging.
                var lastChargeDeviceType = this.batteryStatus.GetIntExtra("plugged", -1);
                if (lastChargeDeviceType == -1)
                    return false;
                var status = (BatteryPlugged)lastChargeDeviceType;
                result =
                    status == BatteryPlugged.Ac
                    || status == BatteryPlugged.Usb
                    || status == BatteryPlugged.Wireless;
            }
            return result;
        }

        public void Register()
        {
            IntentFilter ifilter = new IntentFilter(Intent.ActionBatteryChanged);
            // For the sticky battery broadcast, RegisterReceiver returns the last battery intent
            // right away, which seeds IsCharging.
            batteryStatus = Application.Context.RegisterReceiver(this, ifilter);
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // The deferred thread below takes the same lock, so a pending change and a new
            // broadcast never run their checks at the same time.
            lock (AppManager.instance)
            {
                var newBatteryStatus = intent.GetIntExtra("status", -1);
                if (newBatteryStatus == -1)
                    return;

                var currentStatus = (BatteryStatus)newBatteryStatus;

                // Compared before lastStatus is overwritten. For example, Charging followed by
                // Charging gives true and returns early below.
                bool statusNotChanged = currentStatus == lastStatus;
                lastStatus = currentStatus;

                // A deferred change is pending. The same status again keeps it waiting. A
                // different status aborts it and any pending OnEntered wait, then is handled as a
                // new change.
                if (isWaiting)
                {
                    if (statusNotChanged)
                    {
                        Mvx.Trace("Mivalin - ChargerListener - waitning for action, battery status didn't changed - " + currentStatus, new object[] { });
                        return;
                    }

                    Mvx.Trace("Mivalin - ChargerListener - abort waiting action, battery status changed - " + currentStatus, new object[] { });

                    waitingThread?.Abort();
                    onEnteredThread?.Abort();
					isWaiting = false;
                }
                Mvx.Trace("Mivalin - ChargerListener - battery status - " + currentStatus, new object[] { });

                if (statusNotChanged)
                {
                    Mvx.Trace("Mivalin - ChargerListener - battery status didn't changed - " + currentStatus, new object[] { });
                    return;
                }

                DateTime now = System.DateTime.UtcNow;

                // Compare returns 1 when now is past the window end. For example, a change at t=0
                // sets the end to 1.1 s, so a change at 0.5 s is deferred until 1.6 s, while one
                // at 2 s runs directly.
                if (DateTime.Compare(now, maxChangeStatusTime) == 1)
                {
                    maxChangeStatusTime = now.Add(changeStatusMinGap);
                    Mvx.Trace("Mivalin - ChargerListener - Invoking regular action, battery status - " + currentStatus, new object[] { });
                    handleStatusChanged(currentStatus);
                    return;
                }

                isWaiting = true;
                // The thread sleeps the full gap, then handles the status it captured only if it
                // is still the latest waiting thread, because a newer deferred change replaces
                // waitingThread.
                waitingThread = new Thread(() =>
                {
                    Thread.Sleep(changeStatusMinGap);
                    lock (AppManager.instance)
                    {
                        if (waitingThread != Thread.CurrentThread)
                            return;
                        Mvx.Trace("Mivalin - ChargerListener -Invoking action after wait, battery status - " + currentStatus, new object[] { });
                        handleStatusChanged(currentStatus);
                        isWaiting = false;
                    }
                });
                waitingThread.Start();
            }
        }

        private void handleStatusChanged(BatteryStatus currentStatus)
        {
            // Charging and Full count as plugged in; every other status raises OnReleased.
            if (currentStatus == BatteryStatus.Charging || currentStatus == BatteryStatus.Full)
            {
                checkOnEnteredInitialized();
            }
            else
            {
                invokeOnReleased();
            }
        }

        private void checkOnEnteredInitialized()
        {
            if (OnEntered == null)
            {
                //maybe OnEntered will be initialized in the next few ms - wait for it and if not - fire OnEntered
                onEnterWaiting = true;
                // After the wait, OnEntered is raised whether or not a handler was attached; with
                // none, invokeOnEntered only traces.
                onEnteredThread = new Thread(() =>
                {
                    Mvx.Trace("Mivalin - ChargerListener - OnEntered waiting", new object[] { });
                    TimeSpan wait = TimeSpan.FromSeconds(1.5);
                    Thread.Sleep(wait);
                    invokeOnEntered();
                    onEnterWaiting = false;
                });
                onEnteredThread.Start();
                return;
            }
            invokeOnEntered();
        }

        private void invokeOnEntered()
        {
            Mvx.Trace("Mivalin - ChargerListener - Invoking OnEntered", new object[] { });
            if (OnEntered == null)
            {
                Mvx.Trace("Mivalin - ChargerListener - OnEntered event is null", new object[] { });
            }
            // Raised with null args on the calling thread, which may be one of the waiting threads
            // rather than the receiver's.
            OnEntered?.Invoke(this, null);
        }

        private void invokeOnReleased()
        {
            Mvx.Trace("Mivalin - ChargerListener - Invoking OnReleased", new object[] { });
            OnReleased?.Invoke(this, null);
        }
    }
}
