/*
 * Error-level history exception with code 60002, for an invoice that is not found.
 */
namespace Shared
{
    public class HistoryInvoiceNotFoundSmartException : HistorySmartException{
		
		public HistoryInvoiceNotFoundSmartException()
        {
			level = ExceptionLevel.Error;
			code = HistoryInvoiceNotFoundExceptionCode;
		}
    }
}
