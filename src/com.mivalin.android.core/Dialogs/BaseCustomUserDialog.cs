/*
 * Builds the app's custom alert, confirm, prompt and order-recovery barcode dialogs on top of
 * Acr.UserDialogs. Each method resolves the current top activity from MvvmCross, creates a dialog
 * through VersionCheck.CreateDialog, inflates a layout whose resource id a subclass supplies,
 * fills it from the config and shows it. Subclasses only choose layouts and button drawables, so
 * every layout they return must contain the view ids these methods look up. Empty descriptions are
 * hidden, and each dialog gets a transparent window background.
 */
using System;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Acr.UserDialogs;
using Cirrious.CrossCore;
using com.mivalin.android.core;
using Cirrious.CrossCore.Droid.Platform;
using Android.Graphics;
using Android.Graphics.Drawables;
using Java.Lang;
using Android.Content;
using Shared;
using ZXing.Mobile;
using Acr.UserDialogs.Builders;

namespace com.mivalin.android.core
{
	public abstract class BaseCustomUserDialog : UserDialogsImpl, ISmartAlertDialog
	{

		#region Constructors

		public BaseCustomUserDialog() : base()
		{

		}

		public BaseCustomUserDialog(Func<Activity> getTopActivity) : base(getTopActivity)
		{

		}

		#endregion

		#region Abstract Methods

		/// <summary>
		/// Resource ids each subclass supplies: layouts for the four dialog kinds and the OK button
		/// backgrounds used per exception level.
		/// </summary>
		protected abstract int GetAlertContentViewResource();
		protected abstract int GetConfirmContentViewResource();
		protected abstract int GetPromptContentViewResource();
		protected abstract int GetErrorButtonBackgroundResource();
		protected abstract int GetInfoButtonBackgroundResource();
		protected abstract int GetWarningButtonBackgroundResource();
		protected abstract int GetBarcodeAlertDialogViewResource();


		#endregion

		#region Alert

		/// <summary>
		/// Expects a CustomAlertConfig: the as-cast gives null for any other AlertConfig, and
		/// reading Config below would then throw. OK only dismisses, and the config's Dismiss
		/// callback runs from the dismiss listener, so it fires however the dialog closes.
		/// </summary>
		public override IDisposable Alert(AlertConfig config)
		{
			var customConfig = config as CustomAlertConfig;

			var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
			var dialog = GenerateAlertDialog(activity);
			var contentViewResource = GetAlertContentViewResource();
			var view = activity.LayoutInflater.Inflate(contentViewResource, null);

			var titleTextView = view.FindViewById<TextView> (Resource.Id.titleTextView);
			titleTextView.Text = customConfig.Config.Title;

			var descriptionTextView = view.FindViewById<TextView> (Resource.Id.descriptionTextView);
			descriptionTextView.Text = customConfig.Config.Description;

			var okBtn = view.FindViewById<Button> (Resource.Id.dialogOkButton);
			okBtn.SetOnClickListener(new ButtonOnClickListener(() =>
				{
					dialog.Dismiss ();
				}));

			var imageView = view.FindViewById<ImageView> (Resource.Id.dialogImageView);

			handleDialogType (imageView, okBtn, customConfig.Config.Type);

			dialog.SetCanceledOnTouchOutside (false);
			dialog.SetOnDismissListener(new DialogOnDismissListener(customConfig.Config.Dismiss));
			dialog.SetView(view);

			HideTextViewIfNecessary (new TextView[] { descriptionTextView });

			dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

			dialog.Show();

			return dialog;
		}

		/// <summary>
		/// Picks the OK button background and the icon by level; a level other than Error, Info or
		/// Warning leaves both ids at 0.
		/// </summary>
		private void handleDialogType(ImageView imageView, Button okBtn, ExceptionLevel type)
		{
			var buttonBackgroundResource = 0;
			var iconResource = 0;
			switch (type)
			{
			case ExceptionLevel.Error:
				buttonBackgroundResource = GetErrorButtonBackgroundResource();
				iconResource = Resource.Drawable.dialog_error;
				break;
			case ExceptionLevel.Info:
				buttonBackgroundResource = GetInfoButtonBackgroundResource();
				iconResource = Resource.Drawable.info;
				break;
			case ExceptionLevel.Warning:
				buttonBackgroundResource = GetWarningButtonBackgroundResource();
				iconResource = Resource.Drawable.warning;
				break;
			}
			okBtn.SetBackgroundResource (buttonBackgroundResource);
			imageView.SetImageResource (iconResource);
		}

		#endregion

		#region Confirm

		/// <summary>
		/// OK and Cancel both call OKAction, with true and false, before dismissing; no dismiss
		/// listener is set here. A subclass can hide Cancel based on the title through
		/// ShouldHideCancelOnConfirm, leaving OK as the only answer.
		/// </summary>
		public override IDisposable Confirm(ConfirmConfig config)
		{
			var confirmConfig = config as CustomConfirmConfig;

			var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity> ().Activity;

			var dialog = GenerateAlertDialog (activity);
			var contentViewResource = GetConfirmContentViewResource ();
			var view = activity.LayoutInflater.Inflate (contentViewResource, null);
			var titleTextView = view.FindViewById<TextView> (Resource.Id.titleTextView);
			titleTextView.SetText (confirmConfig.Config.Title, TextView.BufferType.Spannable);

			var descriptionTextView = view.FindViewById<TextView> (Resource.Id.descriptionTextView);
			descriptionTextView.SetText (confirmConfig.Config.Description, TextView.BufferType.Spannable);

			var okBtn = view.FindViewById<Button> (Resource.Id.dialogOkButton);
			okBtn.Text = confirmConfig.Config.OkText;
			okBtn.SetOnClickListener (new ButtonOnClickListener (() =>
			 {
				 confirmConfig.Config.OKAction(true);
				 dialog.Dismiss();
			 }));

			var cancelBtn = view.FindViewById<Button> (Resource.Id.dialogCnacelButton);
			cancelBtn.Text = confirmConfig.Config.CancelText;
			cancelBtn.SetOnClickListener (new ButtonOnClickListener (() =>
			 {
				 confirmConfig.Config.OKAction(false);
				 dialog.Dismiss();
			 }));

			if(ShouldHideCancelOnConfirm(titleTextView.Text))
			{
				cancelBtn.Visibility = ViewStates.Gone;
			}


			dialog.SetCanceledOnTouchOutside (false);
			dialog.SetView (view);
			view.LayoutDirection = Android.Views.LayoutDirection.Locale;

			HideTextViewIfNecessary (new TextView[] { descriptionTextView });

			dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

			dialog.Show ();
			return dialog;
		}

		#endregion

		#region Prompt


		/// <summary>
		/// Shows a password-style prompt with only an OK button, so the result passed to
		/// ResultAction is always marked OK and carries the entered text. The fast-login line shows
		/// only when the config asks for it. Layout direction is forced right-to-left here, while
		/// the confirm and barcode dialogs follow the locale.
		/// </summary>
		public override IDisposable Prompt(PromptConfig config)
		{
			var promptConfig = config as CustomPromptConfig;

			var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity> ().Activity;
			var dialog = GenerateAlertDialog (activity);
			var contentViewResource = GetPromptContentViewResource ();
			var view = activity.LayoutInflater.Inflate (contentViewResource, null);

			var titleTextView = view.FindViewById<TextView> (Resource.Id.titleTextView);
			titleTextView.Text = promptConfig.Config.Title;

			var descriptionTextView = view.FindViewById<TextView> (Resource.Id.descriptionTextView);
			descriptionTextView.Text = promptConfig.Config.Description;

			var showOptionalFastLoginPinTextView = view.FindViewById<TextView> (Resource.Id.forgotPasswordTextView);
			showOptionalFastLoginPinTextView.Visibility = promptConfig.Config.ShowOptionalFastLoginPin
				? ViewStates.Visible
				: ViewStates.Gone;

			var passwordEditText =  view.FindViewById<EditText> (Resource.Id.hiddenDialogET);
			var okBtn = view.FindViewById<Button> (Resource.Id.dialogOkButton);
			okBtn.SetOnClickListener(new ButtonOnClickListener(() =>
			{
				// Dismissing first does not clear the EditText, so the text read next is what was
				// typed.
				dialog.Dismiss ();
				var password = passwordEditText.Text;
				promptConfig.Config.ResultAction(new PromptResult(true, password));
			}));

			HideTextViewIfNecessary (new TextView[] { descriptionTextView });

			view.LayoutDirection = Android.Views.LayoutDirection.Rtl;
			dialog.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
			dialog.SetView (view);
			dialog.Show ();

			//may crash sometime due to the request focus - needs to be run on UI THREAD
			activity.RunOnUiThread(() =>
			{
				passwordEditText.RequestFocus();
				(activity.GetSystemService(Service.InputMethodService) as Android.Views.InputMethods.InputMethodManager).ShowSoftInput(passwordEditText, Android.Views.InputMethods.ShowFlags.Implicit);
			});

			return dialog;
		}


		#endregion

		#region Barcode for order recovery


		/// <summary>
		/// Encodes the order id's decimal digits as a Data Matrix bitmap and titles it with the
		/// localized string keyed "Title_" plus the exception code, so code 7 gives the key
		/// "Title_7". Only the close control dismisses it, and the dialog is not returned to the
		/// caller.
		/// </summary>
		public void ShowBarcodeForOrderRecovery(long orderId, SmartException e)
		{
			var currentActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
			var activity = currentActivity.Activity;
			var alertDialog = GenerateAlertDialog(activity);
			var contentViewResource = GetBarcodeAlertDialogViewResource();
			var view = activity.LayoutInflater.Inflate(contentViewResource, null);

			var numberTextView = view.FindViewById<TextView>(Resource.Id.popupBarcodeTV);
			var closeButtonTextView = view.FindViewById<TextView>(Resource.Id.popupBarcodeCloseBT);
			var imageView = view.FindViewById<ImageView>(Resource.Id.popupBarcodeIV);

			var writer = new BarcodeWriter
			{
				Format = ZXing.BarcodeFormat.DATA_MATRIX
			};

			var bitmap = writer.Write("" + orderId);

			numberTextView.Text = LanguageUtils.LocalizedString("Title_" + e.code);
			alertDialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
			closeButtonTextView.SetOnClickListener(new ButtonOnClickListener(() =>
				{
					alertDialog.Dismiss();
				}));
			imageView.SetImageBitmap(bitmap);

			view.LayoutDirection = Android.Views.LayoutDirection.Locale;

			alertDialog.SetView(view);
			alertDialog.Show();
		}

		/// <summary>
		/// Hides each view whose text is null or empty, so an empty description takes no space.
		/// </summary>
		private void HideTextViewIfNecessary(TextView[] textViews)
		{
			foreach (var textView in textViews)
			{
				if (string.IsNullOrEmpty(textView.Text))
				{
					textView.Visibility = ViewStates.Gone;
				}
			}
		}

		/// <summary>
		/// Hook for subclasses, given the title text; by default Cancel stays visible.
		/// </summary>
		protected virtual bool ShouldHideCancelOnConfirm(string text)
		{
			return false;
		}

		protected Android.App.AlertDialog GenerateAlertDialog(Activity activity)
		{
			return VersionCheck.CreateDialog(activity);
		}

		#endregion
	}
}
