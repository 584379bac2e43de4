/*
 * Approval-level sampling exception, rather than an error, with code 92001 for an item that is not
 * found.
 */
namespace Shared
{
    public class SamplingItemNotFoundSmartException : SamplingSmartException
    {

        public SamplingItemNotFoundSmartException()
        {
            level = ExceptionLevel.Approve;
            code = SamplingItemNotFoundExceptionCode;
        }

    }
}
