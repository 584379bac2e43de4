/*
 * Error-level payment exception with code 50005, for a CVV that was not filled in.
 */
namespace Shared
{
    public class CreditCardCvvNotFilledSmartException : MobilePaymentSmartException
    {
        public CreditCardCvvNotFilledSmartException()
        {
            level = ExceptionLevel.Error;
            code = CreditCardCvvNotFilledExceptionCode;
        }
    }
}
