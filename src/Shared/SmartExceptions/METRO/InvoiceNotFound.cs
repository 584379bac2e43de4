/*
 * Warning-level exception, rather than an error, that uses the invoice-not-found code.
 */
namespace Shared
{
    public class MetroInvoiceNotFoundSmartException : MetroSmartException
    {
        public MetroInvoiceNotFoundSmartException()
        {
            level = ExceptionLevel.Warning;
            code = MetroInvoiceNotFoundExceptionCode;
        }
    }
}
