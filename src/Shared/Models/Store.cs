/*
 * Store record: identity, display details, payment settings and an ordering-inactive flag.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Shared.MivaLin.Model;


namespace Shared
{
    public class Store
    {

        public long id { get; set; }
        public string code { get; set; }
        public string name { get; set; }

        //extra parameters
        public string address { get; set; }
        public string managerName { get; set; }

        public MobilePaymentConnectivityDetails mpConnectivityDetails { get; set; }
        /// <summary>
        /// ObservableCollection lets bound views track options being added or removed.
        /// </summary>
        public ObservableCollection<PaymentOption> PaymentOptions { get; set; }

        public bool isOrderingInactive { get; set; }

    }

}
