/*
 * Base for checkout screens that adds a bindable TotalItems string; subclasses may write the
 * protected field directly, which skips the change notification.
 */
using Acr.UserDialogs;
using Cirrious.MvvmCross.ViewModels;
using Newtonsoft.Json;
using Cirrious.CrossCore;

namespace Shared
{
	public class BaseCheckoutViewModel : MenuViewModel
	{
		protected string _totalItems;

		public override void SubscribeMessenger ()
		{

		}

		public string TotalItems
		{
			get
			{
				return _totalItems;
			}
			set
			{
				_totalItems = value;
				RaisePropertyChanged(() => TotalItems);
			}
		}
	}
}
