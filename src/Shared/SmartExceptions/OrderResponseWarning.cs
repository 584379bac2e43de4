/*
 * Approval-level order exception, rather than a warning, carrying the response-warning code.
 */
namespace Shared{
	public class OrderResponseWarningSmartException : OrderSmartException
	{
		public OrderResponseWarningSmartException()
		{
			level = ExceptionLevel.Approve;
			code = OrderResponseWarningExceptionCode;
		}
	}
}
