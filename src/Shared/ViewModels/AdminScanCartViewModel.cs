/*
 * Waits for a cart barcode scan and opens the admin order list with the scanned data under the
 * "cartBarcode" key. AdminOrderListViewModel.Init receives that value and uses it to narrow its
 * order lookup.
 */
using System.Collections.Generic;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using Acr.UserDialogs;
using Android.OS;
using Cirrious.CrossCore;
using com.mivalin.devices.api;
using Newtonsoft.Json;
using System.Net.Http;
using System.Json;
using System.Runtime.CompilerServices;

namespace Shared
{
    public class AdminScanCartViewModel : AdminMenuViewModel
    {
        public override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// A new bundle is built for each scan, so each navigation carries only the latest barcode.
        /// </summary>
        public void DidScanCart(SmartBarcode barcode)
        {
            Dictionary<string, string> bundle = new Dictionary<string, string>();
            bundle.Add("cartBarcode",barcode.Data);
            ShowViewModel<AdminOrderListViewModel>(bundle);
        }

        public override void SubscribeMessenger()
        {
            
        }
    }
}
