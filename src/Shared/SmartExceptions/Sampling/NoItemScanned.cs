/*
 * Error-level sampling exception with code 92002, for when no item was scanned.
 */
namespace Shared
{
    public class NoItemScannedSmartException : SamplingSmartException
    {

        public NoItemScannedSmartException()
        {
            level = ExceptionLevel.Error;
            code = SamplingNoItemScannedExceptionCode;
        }

    }
}
