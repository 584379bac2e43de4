/*
 * Payment methods: credit card, cashier, AliPay, WeChat and ICBC.
 */
namespace Shared
{
    public enum PaymentOptionsType
    {
        CreditCard,
        Cashier,
        AliPay,
        WeChat,
        ICBC
    }
}
