/*
 * Error-level demo exception that uses the cart-not-found code.
 */
namespace Shared
{
    public class DemoOfflineCartNotFoundSmartException : DemoSmartException
    {
        public DemoOfflineCartNotFoundSmartException()
        {
            level = ExceptionLevel.Error;
            code = CartNotFoundExceptionCode;
        }
    }
}
