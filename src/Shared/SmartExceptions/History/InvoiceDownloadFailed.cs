/*
 * Error-level history exception with code 60003, for a failed invoice download.
 */
namespace Shared
{
    public class InvoiceDownloadFailedSmartException : HistorySmartException
    {
		
		public InvoiceDownloadFailedSmartException()
        {
            level = ExceptionLevel.Error;
            code = InvoiceDownloadFailedExceptionCode;
        }
    }
}
