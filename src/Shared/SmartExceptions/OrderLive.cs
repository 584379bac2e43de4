/*
 * Error-level order exception carrying the order-live code.
 */
namespace Shared{
	public class OrderLiveSmartException : OrderSmartException
	{
		public OrderLiveSmartException()
		{
			level = ExceptionLevel.Error;
			code = OrderLiveExceptionCode;
		}
	}
}
