/*
 * Settings screen for the server IP in this flow. Start loads the saved IP. GoSave writes it to
 * AppManager settings and then tells the registered IReleaseOrder that the IP has changed, without
 * navigating anywhere.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using com.mivalin.devices.api;
using System;


namespace Shared
{
    public class GarnonoSettingsViewModel : BaseViewModel
    {
        private string _serverIP;

        public override void Start()
        {
            // Read before base.Start so the bound field holds the saved value. No notification is
            // raised here.
            _serverIP = AppManager.instance.settings.serverIP;
            base.Start();
        }
        public string ServerIP
        {
            get
            {
                return _serverIP;
            }
            set
            {
                _serverIP = value;
                RaisePropertyChanged(() => ServerIP);
            }
        }

        public IMvxCommand GoSave
        {
            get
            {
                return new MvxCommand(() =>
                {
                    SaveConf();
                });
            }
        }

        private void SaveConf()
        {
            IpSet(_serverIP);
            // Called after the setting is written, so the IReleaseOrder implementation sees the
            // new value.
            Mvx.Resolve<IReleaseOrder>().SamplingIpChanged();
        }

        private void IpSet(String serverip)
        {
            AppManager.instance.settings.serverIP = serverip;
            _serverIP = serverip;
            RaisePropertyChanged(() => ServerIP);
        }
    }
}
