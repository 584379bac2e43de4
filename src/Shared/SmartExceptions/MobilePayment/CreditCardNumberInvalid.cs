/*
 * Error-level payment exception with code 50003, for an invalid card number.
 */
namespace Shared
{
    public class CreditCardNumberInvalidSmartException : MobilePaymentSmartException
    {
        public CreditCardNumberInvalidSmartException()
        {
            level = ExceptionLevel.Error;
            code = CreditCardNumberInvalidExceptionCode;
        }
    }
}
