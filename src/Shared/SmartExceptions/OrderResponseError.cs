/*
 * Error-level order exception carrying the response-error code.
 */
namespace Shared{
	public class OrderResponseErrorSmartException : OrderSmartException
	{
		public OrderResponseErrorSmartException()
		{
			level = ExceptionLevel.Error;
			code = OrderResponseErrorExceptionCode;
		}
	}
}
