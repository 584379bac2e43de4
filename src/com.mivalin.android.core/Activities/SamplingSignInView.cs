/*
 * Runs a sign-in screen that asks for a sampler name. The name is kept in the private "Sampler"
 * shared preferences under "samplerName" and prefilled on the next visit. On sign-in, empty text
 * is rejected with a popup. Otherwise the name is saved and a User is passed to the view model's
 * signIn.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
  
using Shared;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Droid.Views;
using Android.Text.Method;


namespace com.mivalin.android.core
{
	[Activity(Label = "SamplingSignInView",ScreenOrientation = ScreenOrientation.Portrait)]
	public class SamplingSignInView : MenuableActivity<GarnonoMainViewModel>
	{
		EditText samplerNameEditText;
		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();

			SetContentView(Resource.Layout.samplingSignInRootLayout);

            overrideFonts(false, null);
            samplerNameEditText = this.FindViewById<EditText>(Resource.Id.enterNameEditText);
            samplerNameEditText.Text = loadSamplerName();
            Button signInButton = this.FindViewById<Button>(Resource.Id.signInButton);
            signInButton.SetOnClickListener(new ButtonOnClickListener(SignIn));

            HandleMenu(ViewModel.adminComponents);
		}
        private string loadSamplerName()
        {
            var preferences = GetSharedPreferences("Sampler", FileCreationMode.Private);
            // Returns an empty string when no name has been saved yet, which leaves the field
            // blank.
            return preferences.GetString("samplerName", "");
        }
        private void saveSamplerToShared(string samplerName)
        {
            
                var preferences = this.GetSharedPreferences("Sampler",FileCreationMode.Private);
                var editor = preferences.Edit();
                editor.PutString("samplerName",  samplerName);
                // Apply updates the in-memory preferences at once and writes them to disk in the
                // background.
                editor.Apply();
        }
        private void SignIn()
        {
            // Only a zero-length entry is rejected; a name made only of spaces passes and is
            // saved.
            if (samplerNameEditText.Text.Length == 0)
            {
				Mvx.Resolve<ISmartPopup>().PopupDisplayer(new SamplerNameRequiredSmartException(), ViewModel, null);
                return;
            }
            saveSamplerToShared(samplerNameEditText.Text);
            ViewModel.signIn(GenerateUser());
        }

        private User GenerateUser()
        {
           User user = new User();
            // userName is the app user's uuid, not the typed text; the typed sampler name goes
            // into name.
            user.userName = AppManager.instance.appUser.uuid;
            user.name = samplerNameEditText.Text;
            return user;
        }
	}
}
