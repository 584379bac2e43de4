/*
 * Derives display data for one payment choice from its paymentOptionsType alone. titleKey maps the
 * type to a localization key, and imageName reuses that key as a PNG file name, so the two always
 * stay in step.
 */
using System;

namespace Shared
{
    public class PaymentOption
    {
        public PaymentOptionsType paymentOptionsType { get; set; }
        public string titleKey
        {
            get
            {
                // A type not matched below keeps this empty string, so imageName becomes just
                // ".png".
                String result = "";
                switch (paymentOptionsType)
                {
                    case (PaymentOptionsType.CreditCard):
                        result = "paymentOptionCreditCard";
                        break;
                    case (PaymentOptionsType.Cashier):
                        result = "paymentOptionCashier";
                        break;
                    case (PaymentOptionsType.AliPay):
                        result = "paymentOptionAlipay";
                        break;
                    case (PaymentOptionsType.WeChat):
                        result = "paymentOptionWeChat";
                        break;
                    case (PaymentOptionsType.ICBC):
                        result = "paymentOptionICBC";
                        break;
                }
                return result;
            }
            // The setter discards its value, so the key is always derived from paymentOptionsType.
            private set { }
        }
        public string imageName
        {
            get
            {
                return titleKey + ".png";
            }
            private set { }
        }
    }
}
