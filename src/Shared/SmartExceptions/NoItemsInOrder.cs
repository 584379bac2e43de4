/*
 * Error-level order exception carrying the no-items code.
 */
namespace Shared{
	public class NoItemsInOrderSmartException : OrderSmartException
	{
		public NoItemsInOrderSmartException()
		{
			level = ExceptionLevel.Error;
			code = NoItemsInOrderExceptionCode;
		}
	}
}
