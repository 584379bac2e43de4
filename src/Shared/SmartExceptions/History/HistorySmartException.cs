/*
 * Abstract base for history exceptions, defining codes 60001 to 60003, which its subclasses assign
 * in their constructors.
 */
namespace Shared
{
	public abstract class HistorySmartException : SmartException
	{
		protected static readonly int NoHistoricalOrdersExceptionCode = 60001;
		protected static readonly int HistoryInvoiceNotFoundExceptionCode = 60002;
		protected static readonly int InvoiceDownloadFailedExceptionCode = 60003;
		
		protected HistorySmartException(){}
	}
}
