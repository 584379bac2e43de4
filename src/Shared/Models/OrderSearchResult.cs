/*
 * Search result row for an order. The validation reason is stored raw and localized only when it
 * is read.
 */
namespace Shared
{
    public class OrderSearchResult
    {
        private string _reason;

        public long id { get; set; }
        public long totalItems { get; set; }
        public double totalPrice { get; set; }
        public double weightGap { get; set; }

        public string validationReason
        {
            get
            {
                // A null or empty reason gives the literal "Unknown", which is not localized. Any
                // other value is looked up through LanguageUtils.LocalizedString.
                if (string.IsNullOrEmpty(_reason))
                {
                    return "Unknown";
                }
                return getFormattedReason(_reason);
            }
            set
            {
                _reason = value;
            }
        }

        private string getFormattedReason(string reason)
        {
            return LanguageUtils.LocalizedString(reason);
        }
    }
}
