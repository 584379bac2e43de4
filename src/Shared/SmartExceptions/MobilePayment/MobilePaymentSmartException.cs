/*
 * Abstract base for card-entry payment exceptions. It numbers codes 50001 to 50006 in this order:
 * type not selected, number missing, number invalid, expiry invalid, CVV missing and CVV invalid.
 * Each subclass sets error level and one of these codes.
 */
namespace Shared
{
    public abstract class MobilePaymentSmartException : SmartException
    {
        protected static readonly int CreditCardTypeNotSelectedExceptionCode = 50001;
        protected static readonly int CreditCardNumberNotFilledExceptionCode = 50002;
        protected static readonly int CreditCardNumberInvalidExceptionCode = 50003;
        protected static readonly int CreditCardNumberInvalidExpDateExceptionCode = 50004;
        protected static readonly int CreditCardCvvNotFilledExceptionCode = 50005;
        protected static readonly int CreditCardCvvInvalidExceptionCode = 50006;

        protected MobilePaymentSmartException(){}
    }
}
