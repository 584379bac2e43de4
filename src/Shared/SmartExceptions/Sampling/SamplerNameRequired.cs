/*
 * Error-level sampling exception with code 92005, for a missing sampler name.
 */
namespace Shared
{
    public class SamplerNameRequiredSmartException : SamplingSmartException
    {
        public SamplerNameRequiredSmartException()
        {
            level = ExceptionLevel.Error;
            code = SamplerNameRequiredExceptionCode;
        }
    }
}
