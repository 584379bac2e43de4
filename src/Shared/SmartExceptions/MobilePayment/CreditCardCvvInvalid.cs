/*
 * Error-level payment exception with code 50006, for an invalid CVV.
 */
namespace Shared
{
    public class CreditCardCvvInvalidSmartException : MobilePaymentSmartException
    {
        public CreditCardCvvInvalidSmartException()
        {
            level = ExceptionLevel.Error;
            code = CreditCardCvvInvalidExceptionCode;
        }
    }
}
