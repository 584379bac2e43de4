/*
 * Error-level demo exception that uses the item-not-found code.
 */
namespace Shared
{
    public class DemoOfflineItemNotFoundSmartException : DemoSmartException
    {
        public DemoOfflineItemNotFoundSmartException()
        {
            level = ExceptionLevel.Error;
            code = ItemNotFoundExceptionCode;
        }
    }
}
