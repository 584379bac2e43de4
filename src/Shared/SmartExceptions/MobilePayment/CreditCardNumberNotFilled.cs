/*
 * Error-level payment exception with code 50002, for a card number that was not filled in.
 */
namespace Shared
{
    public class CreditCardNumberNotFilledSmartException : MobilePaymentSmartException
    {
        public CreditCardNumberNotFilledSmartException()
        {
            level = ExceptionLevel.Error;
            code = CreditCardNumberNotFilledExceptionCode;
        }
    }
}
