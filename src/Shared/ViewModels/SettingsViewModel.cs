/*
 * Lets the user pick the server the app talks to and set an HTTP proxy. Each preset command passes
 * a server address, either from localized strings or fixed, to IpSet, which updates both the app
 * settings and the bound ServerIP. GoSave expands a short entry into a full local address, stores
 * it and asks IReleaseOrder to show the splash screen. ChangeProxyServer replaces the client field
 * with one built with or without a proxy, and both versions use gzip and deflate decompression.
 */
using System;
using System.Net.Http;
using System.Net;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;

namespace Shared
{
    public class SettingsViewModel : BaseViewModel
    {
        private string _serverIP;

        public override void Start()
        {
            // Start copies the stored address, so the field shows the current setting.
            _serverIP = AppManager.instance.settings.serverIP;
            base.Start();
        }

        public string ServerIP
        {
            get { return _serverIP; }
            set
            {
                _serverIP = value;
                RaisePropertyChanged(() => ServerIP);
            }
        }

        public IMvxCommand QA
        {
            get
            {
                return new MvxCommand(() => IpSet(LanguageUtils.LocalizedString("QA_ServerIp")));
            }
        }

        public IMvxCommand Production
        {
            get
            {
                return new MvxCommand(() => IpSet(LanguageUtils.LocalizedString("serverIp")));
            }
        }

        public IMvxCommand Local
        {
            get
            {
                return new MvxCommand(() => IpSet("http://10.0.0.70:8081"));
            }
        }

        public IMvxCommand UAT
        {
            get
            {
                return new MvxCommand(() => IpSet(LanguageUtils.LocalizedString("UAT_IP")));
            }
        }

        public IMvxCommand Blank
        {
            get
            {
                // Stores an empty address right away, without waiting for a save.
                return new MvxCommand(() => IpSet(""));
            }
        }

        public IMvxCommand GoSave
        {
            get
            {
                return new MvxCommand(() => SaveConf());
            }
        }

        public void ChangeProxyServer(string proxy)
        {
            if (proxy != "")
            {
                string[] parts = proxy.Split(':');
                if (parts.Length == 2)
                {
                    string ip = parts[0]; //assume that proxy ip will be in the form 0.0.0.0:0000 not http://0.0.0.0:0000
                    int port = 0;
                    try
                    {
                        // A port that is not an integer also falls back to no proxy.
                        port = Int32.Parse(parts[1]);
                    }
                    catch
                    {
                        setProxyToNormal();
                        return;
                    }
                    // The new client replaces the previous one, so later requests through client
                    // go via the proxy.
                    client = new HttpClient(new HttpClientHandler()
                    {
                        UseProxy = true,
                        Proxy = new WebProxy(ip, port),
                        AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
                    });
                }
                else
                {
                    //couldn't parse the input string to ip and port. returning to normal
                    setProxyToNormal();
                }
            }
            else //default settings 
            {
                setProxyToNormal();
            }
        }

        private void setProxyToNormal()
        {
            client = new HttpClient(new HttpClientHandler()
            {
                AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
            });
        }


        private void SaveConf()
        {
            // An entry of fewer than four characters is taken as the last part of a local address;
            // for example, "70" is wrapped in the fixed prefix and port by localServerIp.
            if (_serverIP.Length < 4)
            {
                _serverIP = localServerIp();
            }
            // IpSet stores the address and raises the ServerIP change before the splash screen is
            // requested.
            IpSet(_serverIP);
            IReleaseOrder releaseOrder = Mvx.Resolve<IReleaseOrder>();
            releaseOrder.ShowSplashScreen();
        }

        private string localServerIp()
        {
            return "http://10.0.0." + _serverIP + ":8081";
        }

        private void IpSet(string serverip)
        {
            // The settings are written first, then the field, and then the change is raised, so
            // bindings read the new value.
            AppManager.instance.settings.serverIP = serverip;
            _serverIP = serverip;
            RaisePropertyChanged(() => ServerIP);
        }
    }
}
