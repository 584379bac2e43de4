/*
 * Messenger payload carrying one GuessedItem; the constructor casts its object argument, so any
 * other type throws.
 */
using Cirrious.MvvmCross.Plugins.Messenger;

namespace Shared
{
	public class AddGuessedItemMessage : MvxMessage
	{
		public AddGuessedItemMessage (object sender, object item) : base(sender)
		{
			guessedItem = (GuessedItem)item;
		}

		public GuessedItem guessedItem { get; set; }
	}
}
