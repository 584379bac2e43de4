/*
 * Info-level SmartException with code 403, OrderPushedSuccessExceptionCode.
 */
namespace Shared{
	public class OrderPushedSuccessSmartException : SmartException
	{
		public OrderPushedSuccessSmartException()
		{
			level = ExceptionLevel.Info;
			code = OrderPushedSuccessExceptionCode;
		}
	}
}
