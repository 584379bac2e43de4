/*
 * Error-level sampling exception with code 92004, for a missing weight.
 */
namespace Shared
{
    public class SamplingNoWeightSmartException : SamplingSmartException
    {
        public SamplingNoWeightSmartException()
        {
            level = ExceptionLevel.Error;
            code = SamplingNoWeightExceptionCode;
        }
    }
}
