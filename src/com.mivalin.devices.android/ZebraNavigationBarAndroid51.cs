/*
 * Shows or hides the system navigation bar by broadcasting an intent with a boolean visibility
 * extra, then raises OnFinish at once without waiting for any reply.
 */
using Android.Content;
using com.mivalin.devices.api;
using System;

namespace com.mivalin.devices.android
{
    public class ZebraNavigationBarAndroid51 :
        INavigationBar
    {
        public EventHandler OnFinish { get; set; }

        public void Hide()
        {
            handleNavigationBar(false);
        }

        public void Show()
        {
            handleNavigationBar(true);
        }
        
        private void handleNavigationBar(bool show)
        {
            string action = "com.symbol.intent.action.systembarvisibility";
            string extraName = "visibility";
            Intent intent = new Intent(action);
            intent.PutExtra(extraName, show);
            Android.App.Application.Context.SendBroadcast(intent);
            
            // The handler is cleared after it fires, so each assignment to OnFinish is raised by
            // at most one Show or Hide.
            OnFinish?.Invoke(null, null);
            OnFinish = null;
            
        }
    }
}
