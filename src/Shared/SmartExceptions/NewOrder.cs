/*
 * Warning-level SmartException with code 402, NewOrderExceptionCode.
 */
namespace Shared{
	public class NewOrderSmartException : SmartException
	{
		public NewOrderSmartException()
		{
			level = ExceptionLevel.Warning;
			code = NewOrderExceptionCode;
		}
	}
}
