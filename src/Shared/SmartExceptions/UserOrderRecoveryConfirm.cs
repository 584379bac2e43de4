/*
 * Approval-level order exception carrying the user recovery confirmation code.
 */
namespace Shared{
	public class UserOrderRecoveryConfirmSmartException : OrderSmartException
	{
		public UserOrderRecoveryConfirmSmartException()
		{
			level = ExceptionLevel.Approve;
			code = UserOrderRecoveryConfirmExceptionCode;
		}
	}
}
