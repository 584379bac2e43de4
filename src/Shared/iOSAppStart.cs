/*
 * MvvmCross start entry point that ignores the hint and opens SplashScreenViewModel.
 */
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;
using Acr.UserDialogs;

namespace Shared
{
	public class iOSAppStart : MvxNavigatingObject, IMvxAppStart
	{
		public iOSAppStart()
		{
		}

		public void Start(object hint = null)
		{
			ShowViewModel<SplashScreenViewModel>(); //<-- this is from the MvxNavigatingObject
		}

	}
}
