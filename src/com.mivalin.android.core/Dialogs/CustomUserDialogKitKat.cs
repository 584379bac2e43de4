/*
 * Supplies the KitKat-specific layouts and button drawables to BaseCustomUserDialog, which holds
 * all the dialog behaviour; the constructors pass the optional top-activity lookup straight to the
 * Acr.UserDialogs base.
 */
using System;

using Android.Content;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using com.mivalin.android.core;
using Java.Lang;
using Android.Content.Res;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;


namespace com.mivalin.android.core
{
	/// <summary>
	/// Each override returns a fixed resource id, and each of these layouts must contain the title,
	/// description, button and barcode view ids the base class looks up.
	/// </summary>
	public class CustomUserDialogKitKat : BaseCustomUserDialog
	{
		#region Constructors

		public CustomUserDialogKitKat() : base()
		{

		}

		public CustomUserDialogKitKat(Func<Activity> getTopActivity) : base(getTopActivity)
		{

		}

		#endregion

		protected override int GetAlertContentViewResource()
		{
			return Resource.Layout.CustomAlertDialogKitKat;
		}

		protected override int GetConfirmContentViewResource()
		{
			return Resource.Layout.customUserDialogOkCancelKitKat;
		}

		protected override int GetPromptContentViewResource()
		{
			return Resource.Layout.customAlertDialogPasswordKitKat;
		}

		protected override int GetErrorButtonBackgroundResource()
		{
			return Resource.Drawable.CustomUserDialogErrorButtonBackgroundKitKat;
		}

		protected override int GetInfoButtonBackgroundResource()
		{
			return Resource.Drawable.CustomUserDialogInfoButtonBackgroundKitKat;
		}

		protected override int GetWarningButtonBackgroundResource()
		{
			return Resource.Drawable.CustomUserDialogWarningButtonBackgroundKitKat;
		}

		protected override int GetBarcodeAlertDialogViewResource()
		{
			return Resource.Layout.custom_alertdialog_barcode_kitkat;
		}
	}
}
