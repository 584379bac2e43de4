/*
 * Warning-level SmartException set to code 107, ItemAlreadyScannedExceptionCode.
 */
namespace Shared{
	public class ItemAlreadyScannedSmartException : SmartException
	{
		public ItemAlreadyScannedSmartException()
		{
			level = ExceptionLevel.Warning;
			code = ItemAlreadyScannedExceptionCode;
		}
	}
}
