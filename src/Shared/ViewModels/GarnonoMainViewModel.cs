/*
 * Signs in a sampler: signIn posts the user, and the response is parsed into
 * AppManager.instance.sampler before the scan screen opens. The settings command prompts for an
 * admin password and sends it with the sampler's user name. A non-null user in the reply opens
 * settings, while anything else prompts again with a wrong-password message until the user
 * succeeds or cancels.
 */
using Newtonsoft.Json;
using System;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.MvvmCross.Plugins.Messenger;
using Acr.UserDialogs;


namespace Shared
{
	public class GarnonoMainViewModel : AdminMenuViewModel
	{
		private String _samplerName;

		public override void Start ()
		{
			base.Start ();
		}

		public async void signIn(User user)
		{
            await GeneralAsyncLoad(Configuration.getSamplerSignInFullURL(), user, ProcessResponse);
		}

		public String SamplerName
		{
			get { return  _samplerName; }
			set { _samplerName = value; RaisePropertyChanged(() => SamplerName); }
		}

		public void AddSampler(String samplerName)
		{
			
		}

		public IMvxCommand GoSettings
		{
			get
			{
				return new MvxCommand(() =>
				{
					Mvx.Resolve<ISmartPopup>().PromptDisplayer(SettingsPromptResult, new AdminEnterPasswordSmartException());

				});
			}

			set { }
		}

		private async void SettingsPromptResult(PromptResult result)
		{
			if (result.Ok)
			{
				// Reads sampler.userName, so a sampler must already be set by a sign-in.
				await GeneralAsyncLoad(Configuration.getAdminAuthFullURL(AppManager.instance.sampler.userName), result.Text, ProcessSettingsAuthResponse);
			}
            
		}

		private void ProcessSettingsAuthResponse(byte[] byteContent, Boolean silent)
		{
			//if authenticated
			string content = System.Text.Encoding.UTF8.GetString(byteContent);
			var user = JsonConvert.DeserializeObject<User>(content);

			if (user != null)
			{
				ShowViewModel<GarnonoSettingsViewModel>();
			}else
			{
				Mvx.Resolve<ISmartPopup>().PromptDisplayer(SettingsPromptResult, new AdminWrongPasswordSmartException());
			}

        }

        private void ProcessResponse(byte[] byteContent, Boolean silent)
		{
			string content = System.Text.Encoding.UTF8.GetString(byteContent);
			var sampler = User.toObj(content);
			AppManager.instance.sampler = sampler;
			// The loading indicator is hidden before navigating away.
			UserDialogs.Instance.HideLoading ();
			ShowViewModel<GarnonoScanViewModel>();
		}

		public override void SubscribeMessenger ()
		{
			
		}
	}
}
