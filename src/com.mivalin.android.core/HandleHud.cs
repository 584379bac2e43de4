/*
 * Shows and hides a black-masked loading dialog, which appears only while the app is in the
 * foreground.
 */
using System;
using Acr.UserDialogs;
using Shared;

namespace com.mivalin.android.core
{
    public class HandleHud : IHud
    {
		IProgressDialog dlg = null;

        public HandleHud()
        {
        }

        public void Show(String title = "")
        {
			IAppForeground appForeground = Cirrious.CrossCore.Mvx.Resolve<Shared.IAppForeground>();
			if (appForeground.IsAppForeground("mivalin"))
				dlg = UserDialogs.Instance.Loading(title, null, null, true, MaskType.Black);
        }

		public void SetTitle(String title)
		{
			// Retitling works only once a dialog exists. It hides that dialog and shows a new one
			// with the new title.
			if (dlg == null)
				return;
			
			Hide();
			Show(title);
		}

        public void Hide()
        {
			if (dlg != null && dlg.IsShowing)
				dlg.Hide();
        }
    }
}
