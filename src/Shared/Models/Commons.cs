/*
 * Holds a helper that turns the active order's rewards into a display string for the total
 * reduction, plus the Deposit data shape.
 */
using System;
using Cirrious.MvvmCross.ViewModels;
using Newtonsoft.Json;
using System.Json;



namespace Shared
{
    public static class Commons
    {
        /// <summary>
        /// Sums reductionPrice over the active order's rewards and flips the sign, so rewards of
        /// 1.5 and 2.25 give "-3.75". Returns "0" when there is no order, no rewards, or a zero
        /// total.
        /// </summary>
        public static String GetReductedPrice()
        {
            String result = "0";

            var smartOrder = AppManager.instance.activeOrder;
            if (smartOrder != null && smartOrder.rewards != null)
            {
                var reductionPrice = 0.0;
                foreach (PriceReductionReward reward in smartOrder.rewards)
                {
                    reductionPrice = reductionPrice + reward.reductionPrice;
                }

                reductionPrice = reductionPrice * -1;

                if (reductionPrice != 0)
                {
                    result = Math.Round(reductionPrice, 2) + "";
                }
            }

            return result;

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
