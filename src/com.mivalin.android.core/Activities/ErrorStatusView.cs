/*
 * Shows a localized error message for a failed checkout step. Once the view model is set, it
 * inflates the layout, applies the nav bar and fonts, resolves the message text and builds the
 * menu from the view model's checkoutFailedComponnets. Back runs the view model's command to the
 * payment details screen instead of closing the activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using Android.Graphics;
using Android.Content;
using Android.Graphics.Drawables;
using System;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views.InputMethods;
using Android.Support.V7.Widget;
using Shared;
using System.Json;
using Android.Support.V4.View;
using Android.Support.V4.Content;
using System.Security;
using Android.Graphics.Drawables.Shapes;
using Android.Icu.Text;
using Android.Icu.Util;
using System.Net.Mail;

namespace com.mivalin.android.core
{
    [Activity(Label = "ErrorStatusView", ScreenOrientation = ScreenOrientation.Portrait)]
    class ErrorStatusView : MenuableActivity<ErrorStatusViewModel>
    {
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.errorStatusLandingRootView);

            setNavBar();
            overrideFonts(false, null);

            var errorTextView = FindViewById<TextView>(Resource.Id.errorTextView);
            var errorText = ViewModel.ErrorText;
            var locErrorText = Shared.LanguageUtils.LocalizedString(ViewModel.ErrorText);
            // When localizing ErrorText gives back the same text, the raw value is not shown and
            // the localized "internalError" entry appears instead; otherwise the localized text is
            // shown.
            if (errorText.Equals(locErrorText))
            {
                errorText = Shared.LanguageUtils.LocalizedString("internalError");
            }
            else
            {
                errorText = locErrorText;
            }
            errorTextView.Text = errorText;

            HandleMenu(ViewModel.checkoutFailedComponnets);
        }

        public override void OnBackPressed()
        {
            // The activity is not finished here, so whether it stays on the stack depends on what
            // the command does.
            ViewModel.GoToPaymentDetailsScreen.Execute();
        }
    }

}
