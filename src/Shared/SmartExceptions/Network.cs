/*
 * Error-level SmartException with code 901; TimeOutSmartException derives from it.
 */
namespace Shared{
	public class NetworkSmartException : SmartException
	{
		public NetworkSmartException()
		{
			level = ExceptionLevel.Error;
			code = NetworkExceptionCode;
		}
	}
}
