/*
 * Warning-level SmartException with code 105, QuantityLimitExceptionCode.
 */
namespace Shared{
	public class QuantityLimitSmartException : SmartException
	{
		public QuantityLimitSmartException()
		{
			level = ExceptionLevel.Warning;
			code = QuantityLimitExceptionCode;
		}
	}
}
