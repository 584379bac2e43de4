/*
 * Gives Acr.UserDialogs a simpler dialog set: Alert inflates customAlertDialog, shows only the
 * config's Message with an OK button, and runs OnAction from the dismiss listener, so it fires
 * however the dialog closes. Prompt is passed to whatever UserDialogs.Instance holds.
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

namespace com.mivalin.android.core
{
	public class CustomUserDialog : UserDialogsImpl
	{
		public CustomUserDialog() : base()
		{

		}

		public CustomUserDialog(Func<Activity> getTopActivity) : base(getTopActivity)
		{

		}

		#region Alert

		public override IDisposable Alert(AlertConfig config)
		{
			var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
			var dialog = VersionCheck.CreateDialog(activity);
			var view = activity.LayoutInflater.Inflate(Resource.Layout.customAlertDialog, null);
			dialog.SetView(view);

			var title = (TextView) view.FindViewById (Resource.Id.dialogText);
			title.SetText (config.Message, TextView.BufferType.Spannable);

			var okBtn = (Button) view.FindViewById (Resource.Id.okBtn);
			okBtn.SetOnClickListener(new ButtonOnClickListener(() =>
			{
				dialog.Dismiss ();
			}));
			// OK only dismisses, so the callback is tied to the dialog closing rather than to the
			// button.
			dialog.SetOnDismissListener(new DialogOnDismissListener(config.OnAction));

			dialog.Show();

			return dialog;
		}

		#endregion

		#region Prompt


		public override IDisposable Prompt(PromptConfig config)
		{
			return UserDialogs.Instance.Prompt (config);
		}

		#endregion
	}
}
