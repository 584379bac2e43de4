/*
 * Splash screen that opens GarnonoMainViewModel once loading has finished, either on
 * OnLoadingComplete or on an "IsSearching" change while IsLoading is false. GoSignIn navigates
 * without any check, and SplashScreenComplete is only logged.
 */
using Acr.UserDialogs;
using Cirrious.MvvmCross.ViewModels;
using System;
using System.Timers;
using Cirrious.CrossCore;

namespace Shared
{
	public class GarnonoSplashScreenViewModel : BaseViewModel
	{
		private Boolean _splashScreenComplete;
		public Boolean SplashScreenComplete{
			get{return _splashScreenComplete;}
			set{_splashScreenComplete = value;}
		}

		public GarnonoSplashScreenViewModel()
		{
			SplashScreenComplete = false;

			this.PropertyChanged += (sender, args) => {

				if (args.PropertyName == "IsSearching")
				{
					MoveForwardsIfPossible();
				}
			};
		}

		public override void OnBaseReportError(Exception exception)
		{
			// Marking an error as still loading blocks the automatic move forward.
			IsLoading = true;
			base.OnBaseReportError (exception);
		}

		public override void OnLoadingComplete()
		{
			base.OnLoadingComplete ();
			MoveForwardsIfPossible ();
		}

		private void MoveForwardsIfPossible()
		{
			Console.WriteLine ("isloading="+IsLoading+" splashscreencomplete?="+SplashScreenComplete);

			if (!IsLoading ) {
				ShowViewModel<GarnonoMainViewModel>();
			}
		}

		public void GoSignIn(){
			ShowViewModel<GarnonoMainViewModel>();
		}
	}
}
