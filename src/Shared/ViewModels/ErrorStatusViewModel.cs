/*
 * Holds the text and registration result shown on an error screen, and offers commands to go on to
 * the user details screen or exit. Init takes both values from navigation. The error text sits in
 * a static field, so every instance shares it, and it survives a later Init that passes null.
 */
using System;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Core;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.Views;

namespace Shared
{
	public class ErrorStatusViewModel : MenuViewModel
	{
		/// <summary>
		/// Static, so text stored by one instance of this screen is still shown by the next until
		/// it is replaced.
		/// </summary>
		static private String _errorText;
		private String _registerSubscriberSuccess;

		public void Init (String errorText, String registerSubscriberSuccess)
		{
			// A null argument keeps whatever error text was stored before.
			if (errorText != null) {
				_errorText = errorText;
			}

			_registerSubscriberSuccess = registerSubscriberSuccess;
		}

		public override void SubscribeMessenger ()
		{
			
		}

		public String ErrorText {
			get { 
				return _errorText; 
			} 
			set { 
				_errorText = value; 
				RaisePropertyChanged (() => ErrorText); 
			} 
		}

		public String RegisterSubscriberSuccess {
			get { 
				return _registerSubscriberSuccess; 
			} 
			set { 
				_registerSubscriberSuccess = value; 
				RaisePropertyChanged (() => RegisterSubscriberSuccess); 
			} 
		}

		public IMvxCommand GoToPaymentDetailsScreen {
			get {
				return new MvxCommand (() => {
					var viewDispatcher = Mvx.Resolve<IMvxViewDispatcher> ();									
					MvxViewModelRequest request = MvxViewModelRequest<UserDetailsViewModel>.GetDefaultRequest();
					request.ParameterValues = new System.Collections.Generic.Dictionary<string, string>();
					// Forwards the string this screen got through Init without changing it, so the
					// details screen receives the same value.
					request.ParameterValues.Add ("registerSubscriberSuccess", _registerSubscriberSuccess);
					viewDispatcher.ShowViewModel (request);
				});
			}
			set {

			}
		}

		public IMvxCommand Exit
		{
			get
			{
				return new MvxCommand (() => 
					{
						ShowViewModel<ExitAppViewModel>();
					});
			}
		}


	}

}
