/*
 * Error-level exception with code 701; it derives from HistorySmartException, not directly from
 * SmartException.
 */
namespace Shared{
	public class HistoryInvoiceOfflineSmartException : HistorySmartException
	{
		public HistoryInvoiceOfflineSmartException()
		{
			level = ExceptionLevel.Error;
			code = HistoryInvoiceOfflineExceptionCode;
		}
	}
}
