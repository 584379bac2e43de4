/*
 * Error-level demo exception with code 91001, which DemoSmartException defines.
 */
namespace Shared
{
    public class DemoOfflineOperationIsNotAllowedSmartException : DemoSmartException
    {
        public DemoOfflineOperationIsNotAllowedSmartException()
        {
            level = ExceptionLevel.Error;
            code = DemoOfflineOperationIsNotAllowedExceptionCode;
        }
    }
}
