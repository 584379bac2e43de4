using System;
using Cirrious.MvvmCross.ViewModels;
using Newtonsoft.Json;
using System.Json;



namespace Shared
{
    public static class Commons
    {
        public static String GetReductedPrice()
        {
            String s = "0";

            var smartOrder = AppManager.instance.activeOrder;
            if (smartOrder != null && smartOrder.rewards != null)
            {
                var reductitionPrice = 0.0;
                foreach (PriceReductionReward f in smartOrder.rewards)
                {
                    reductitionPrice = reductitionPrice + f.reductionPrice;
                }

                reductitionPrice = reductitionPrice * -1;

                if (reductitionPrice != 0)
                {
                    s = Math.Round(reductitionPrice, 2) + "";
                }
            }

            return s;

        }
    }


    [Serializable]
    public class Deposit
    {
        public string barcode { get; set; }
        public string description { get; set; }
        public double price { get; set; }
    }



}
