/*
 * Error-level payment exception with code 50001, for no card type selected.
 */
namespace Shared
{
    public class CreditCardTypeNotSelectedSmartException : MobilePaymentSmartException
    {
        public CreditCardTypeNotSelectedSmartException()
        {
            level = ExceptionLevel.Error;
            code = CreditCardTypeNotSelectedExceptionCode;
        }
    }
}
