/*
 * Shows or hides the navigation bar by applying one of two named EMDK profiles. Show and Hide
 * record the wanted state and request an EMDK manager. OnOpened then applies the matching profile,
 * and the finally block always calls OnClosed, which releases the manager and raises OnFinish
 * once.
 */
using System;
using Symbol.XamarinEMDK;
using com.mivalin.devices.api;

namespace com.mivalin.devices.android
{
    public class ZebraNavigationBarAndroid71 :
        Java.Lang.Object,
        EMDKManager.IEMDKListener,
        INavigationBar
    {
        private readonly string showNavProfileName = "ShowNavigationBar";
        private readonly string hideNavProfileName = "HideNavigationBar";

        private ProfileManager profileManager;
        private EMDKManager emdkManager;

        /// <summary>
        /// Read in handleNavigationBar when OnOpened fires, so a second Show or Hide made before
        /// then changes which profile is applied.
        /// </summary>
        private bool shouldShowNavBar;

        public EventHandler OnFinish { get; set; }

        /// <summary>
        /// Called both by EMDK and directly from handleNavigationBar. OnFinish is cleared after
        /// firing, so it runs at most once per assignment even if EMDK later calls this again.
        /// </summary>
        public void OnClosed()
        {
            if (emdkManager != null)
            {
                emdkManager.Release();
                emdkManager = null;
            }
            OnFinish?.Invoke(null, null);
            OnFinish = null;
        }

        public void OnOpened(EMDKManager emdkManager)
        {
            this.emdkManager = emdkManager;
            handleNavigationBar();
        }

        public void Show()
        {
            shouldShowNavBar = true;
            EMDKManager.GetEMDKManager(Android.App.Application.Context, this);
        }

        public void Hide()
        {
            shouldShowNavBar = false;
            EMDKManager.GetEMDKManager(Android.App.Application.Context, this);
        }

        private void handleNavigationBar() {
            bool result = true;

            // emdkManager was set by OnOpened just before this call.
            profileManager = (ProfileManager)emdkManager.GetInstance(EMDKManager.FEATURE_TYPE.Profile);
            if (profileManager == null)
            {
                result = false;
            }

            string profileName = shouldShowNavBar ? showNavProfileName : hideNavProfileName;

            EMDKResults results = profileManager?.ProcessProfile(profileName, ProfileManager.PROFILE_FLAG.Set, new string[1]);
            // Only CheckXml counts as success. A missing profile manager leaves results null and
            // also ends up here.
            if (results == null || results.StatusCode != EMDKResults.STATUS_CODE.CheckXml)
            {
                Console.WriteLine("Emdk updater failure, status code is not CheckXml");
                result = false;
            }

            try
            {
                if (result)
                {
                    using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(new System.IO.StringReader(results.StatusString)))
                    {
                        result = true;
                    }
                }
            }
            catch
            {
                Console.WriteLine("Emdk updater failure, Failed to create XML");
                result = false;
            }
            finally
            {
                // Runs on success and failure alike, so OnFinish gives no sign of which happened.
                OnClosed();
            }
        }
    }
}
