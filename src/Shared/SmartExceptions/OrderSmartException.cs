/*
 * Abstract base for order exceptions that holds extra order codes visible only to subclasses; its
 * protected constructor leaves code and level to the subclass to assign.
 */
namespace Shared
{
	public abstract class OrderSmartException : SmartException
	{
		protected static readonly int OrderResponseErrorExceptionCode = 10002;
		protected static readonly int OrderResponseWarningExceptionCode = 10003;
		protected static readonly int OrderLiveExceptionCode = 207;
		protected static readonly int OrderRecoveryExceptionCode = 208;
		protected static readonly int UserOrderRecoveryConfirmExceptionCode = 209;
		protected static readonly int AdminOrderRecoveryConfirmExceptionCode = 210;
		protected static readonly int NoItemsInOrderExceptionCode = 211;

		protected OrderSmartException() { }
	}
}
