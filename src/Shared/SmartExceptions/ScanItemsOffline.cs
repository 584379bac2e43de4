/*
 * Warning-level SmartException with code 108, ScanItemsOfflineExceptionCode.
 */
namespace Shared{
	public class ScanItemsOfflineSmartException : SmartException
	{
		public ScanItemsOfflineSmartException()
		{
			level = ExceptionLevel.Warning;
			code = ScanItemsOfflineExceptionCode;
		}
	}
}
