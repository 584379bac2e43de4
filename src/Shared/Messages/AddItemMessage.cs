/*
 * Messenger message carrying a scanned item; a non-null item of another type fails the
 * constructor's cast.
 */
using Cirrious.MvvmCross.Plugins.Messenger;

namespace Shared
{
    public class AddItemMessage : MvxMessage
    {
        public AddItemMessage(object sender, object item) : base(sender)
        {
            scannedItem = (ScannedItem)item;
        }
        public ScannedItem scannedItem { get; set; }
    }
}
