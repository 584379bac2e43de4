/*
 * An Item whose overridden imageUrl always returns an empty string.
 */
namespace Shared.MivaLin.Model
{
    public class OfflineItem : Item
    {
        public OfflineItem()
        {
        }

        public override string imageUrl
        {
            get { return ""; }
        }
    }
}
