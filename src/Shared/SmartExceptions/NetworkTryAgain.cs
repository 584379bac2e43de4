/*
 * Error-level SmartException with code 903, NetworkTryAgainExceptionCode.
 */
namespace Shared{
	public class NetworkTryAgainSmartException : SmartException
	{
		public NetworkTryAgainSmartException()
		{
			level = ExceptionLevel.Error;
			code = NetworkTryAgainExceptionCode;
		}
	}
}
