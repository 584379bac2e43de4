/*
 * Error-level payment exception with code 50004, for an invalid card expiry date.
 */
namespace Shared
{
    public class CreditCardInvalidExpDateSmartException : MobilePaymentSmartException
    {
        public CreditCardInvalidExpDateSmartException()
        {
            level = ExceptionLevel.Error;
            code = CreditCardNumberInvalidExpDateExceptionCode;
        }
    }
}
