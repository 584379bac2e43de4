/*
 * Approval-level order exception carrying the order-recovery code.
 */
namespace Shared{
	public class OrderRecoverySmartException : OrderSmartException
	{
		public OrderRecoverySmartException()
		{
			level = ExceptionLevel.Approve;
			code = OrderRecoveryExceptionCode;
		}
	}
}
