/*
 * Abstract base for sampling exceptions, defining codes 92001 to 92005. The item-not-found
 * subclass uses approval level, while the other four use error level.
 */
namespace Shared
{
    public abstract class SamplingSmartException : SmartException
    {
        protected static readonly int SamplingItemNotFoundExceptionCode = 92001;
        protected static readonly int SamplingNoItemScannedExceptionCode = 92002;
        protected static readonly int SamplingIlleagelWeightExceptionCode = 92003;
        protected static readonly int SamplingNoWeightExceptionCode = 92004;
        protected static readonly int SamplerNameRequiredExceptionCode = 92005;
        protected SamplingSmartException() { }
        
    }
}
