/*
 * Supplies BaseCustomUserDialog with the non-KitKat layouts and button drawables; like the KitKat
 * variant, it only chooses resource ids and leaves all dialog building to the base class.
 */
using System;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Acr.UserDialogs;
using com.mivalin.android.core;
using Android.Graphics;

namespace com.mivalin.android.core
{
	/// <summary>
	/// The constructors forward to the base unchanged, including the optional function that returns
	/// the top activity.
	/// </summary>
	public class NewCustomUserDialog : BaseCustomUserDialog
	{

		#region Constructors

		public NewCustomUserDialog() : base()
		{

		}

		public NewCustomUserDialog(Func<Activity> getTopActivity) : base(getTopActivity)
		{

		}

		#endregion

		protected override int GetAlertContentViewResource()
		{
			return Resource.Layout.customAlertDialogNew;
		}

		protected override int GetConfirmContentViewResource()
		{
			return Resource.Layout.customUserDialogOkCancel;
		}

		protected override int GetPromptContentViewResource()
		{
			return Resource.Layout.customUserDialogPassword;
		}

		protected override int GetErrorButtonBackgroundResource()
		{
			return Resource.Drawable.CustomUserDialogErrorButtonBackground;
		}

		protected override int GetInfoButtonBackgroundResource()
		{
			return Resource.Drawable.CustomUserDialogInfoButtonBackground;
		}

		protected override int GetWarningButtonBackgroundResource()
		{
			return Resource.Drawable.CustomUserDialogWarningButtonBackground;
		}

		/// <summary>
		/// This layout needs popupBarcodeTV, popupBarcodeCloseBT and popupBarcodeIV for
		/// ShowBarcodeForOrderRecovery.
		/// </summary>
		protected override int GetBarcodeAlertDialogViewResource()
		{
			return Resource.Layout.custom_alertdialog_barcode;
		}
	}
}
