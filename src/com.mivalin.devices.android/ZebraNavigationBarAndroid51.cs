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
            handleNavbgar(false);
        }

        public void Show()
        {
            handleNavbgar(true);
        }
        
        private void handleNavbgar(bool show)
        {
            string profileName = "com.symbol.intent.action.systembarvisibility";
            string valuetype = "visibility";
            Intent intent = new Intent(profileName);
            intent.PutExtra(valuetype, show);
            Android.App.Application.Context.SendBroadcast(intent);
            
            OnFinish?.Invoke(null, null);
            OnFinish = null;
            
        }
    }
}
