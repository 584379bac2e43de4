/*
 * Pairs a scanned item with a quantity and a missing probability.
 */
namespace Shared
{
    public class GuessedItem
    {
        public ScannedItem scannedItem { get; set; }
        public long qty { get; set; }
        public double missingProbability { get; set; }
    }
}
