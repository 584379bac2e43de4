/*
 * Messenger message carrying one scanned item; the constructor casts the untyped item argument to
 * ScannedItem.
 */
using Cirrious.MvvmCross.Plugins.Messenger;

namespace Shared
{
	public class DeleteItemMessage : MvxMessage
	{
		public DeleteItemMessage (object sender, object item) : base (sender)
		{
            scannedItem = (ScannedItem)item;
		}

        public ScannedItem scannedItem { get; set; }
	}

}
