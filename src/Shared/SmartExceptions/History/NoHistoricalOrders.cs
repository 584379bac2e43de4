/*
 * Info-level history exception, rather than an error, with code 60001 for having no past orders.
 */
namespace Shared
{
    public class NoHistoricalOrdersSmartException : HistorySmartException
    {
        public NoHistoricalOrdersSmartException()
        {
            level = ExceptionLevel.Info;
            code = NoHistoricalOrdersExceptionCode;
        }
    }
}
