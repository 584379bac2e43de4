/*
 * Holds one sample's weight and identifiers; samplerId is nullable, so a sample need not carry a
 * sampler.
 */
namespace Shared
{
    public class Sample
    {
        public Sample()
        {
        }

        public double weight { get; set; }
        public long id { get; set; }
        public long? samplerId { get; set; }
        public string uuid { get; set; }
        public string phone { get; set; }
        public string storeCode { get; set; }
    }
}
