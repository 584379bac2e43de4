/*
 * Info-level SmartException that its constructor sets to code 310,
 * AllItemsReScannedSuccessExceptionCode.
 */
namespace Shared{
	public class AllItemsReScannedSuccessSmartException : SmartException
	{
		public AllItemsReScannedSuccessSmartException()
		{
			level = ExceptionLevel.Info;
			code = AllItemsReScannedSuccessExceptionCode;
		}
	}
}
