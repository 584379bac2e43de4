/*
 * Error-level sampling exception with code 92003, for an invalid weight.
 */
namespace Shared
{
    public class SamplingIlleagelWeightSmartException : SamplingSmartException
    {
        public SamplingIlleagelWeightSmartException()
        {
            level = ExceptionLevel.Error;
            code = SamplingIlleagelWeightExceptionCode;
        }
    }
}
