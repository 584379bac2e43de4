/*
 * Error-level order exception carrying the order-without-cart code.
 */
namespace Shared{
	public class OrderWithoutCartSmartException : OrderSmartException
	{
		public OrderWithoutCartSmartException()
		{
			level = ExceptionLevel.Error;
			code = OrderWithoutCartExceptionCode;
		}
	}
}
