/*
 * A ScannedItem subtype that adds only a parameterless constructor.
 */
namespace Shared.MivaLin.Model
{
    public class OfflineScannedItem: ScannedItem
    {
        public OfflineScannedItem()
        {
        }
    }
}
