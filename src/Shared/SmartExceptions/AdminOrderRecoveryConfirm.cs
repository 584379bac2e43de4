/*
 * Approval-level order exception carrying the admin recovery confirmation code.
 */
namespace Shared{
	public class AdminOrderRecoveryConfirmSmartException : OrderSmartException
	{
		public AdminOrderRecoveryConfirmSmartException()
		{
			level = ExceptionLevel.Approve;
			code = AdminOrderRecoveryConfirmExceptionCode;
		}
	}
}
