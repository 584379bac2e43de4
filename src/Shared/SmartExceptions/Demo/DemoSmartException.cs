/*
 * Abstract base for demo exceptions; it defines code 91001, which its not-allowed subclass uses.
 */
namespace Shared
{
    public abstract class DemoSmartException : SmartException
    {
        protected static readonly int DemoOfflineOperationIsNotAllowedExceptionCode = 91001;

        protected DemoSmartException() { }
        
    }
}
