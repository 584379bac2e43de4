/*
 * Holds a sample's weight, barcode and samplerId; the parameterless constructor leaves samplerId
 * null, while the three-argument constructor always gives it a value.
 */
namespace Shared.MivaLin.Model
{
    public class UnattachedSample
    {
        public UnattachedSample()
        {
        }

        public UnattachedSample(double weight, string barcode, long samplerId)
        {
            this.weight = weight;
            this.barcode = barcode;
            this.samplerId = samplerId;
        }

        public double weight { get; set; }

        public string barcode { get; set; }

        public long? samplerId { get; set; }
    }
}
