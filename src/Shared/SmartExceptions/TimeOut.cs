/*
 * Error-level NetworkSmartException; the base constructor runs first and sets code 901, then this
 * constructor replaces it with 902.
 */
namespace Shared{
	public class TimeOutSmartException : NetworkSmartException
	{
		public TimeOutSmartException()
		{
			level = ExceptionLevel.Error;
			code = TimeOutExceptionCode;
		}
	}
}
