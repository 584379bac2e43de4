/*
 * Wraps an Action as a dismiss listener for Android dialogs.
 */
using System;
using Android.Content;

namespace com.mivalin.android.core
{
    public class DialogOnDismissListener : Java.Lang.Object, IDialogInterfaceOnDismissListener
    {
        private Action dismiss;

        public DialogOnDismissListener()
            : base()
        {

        }

        public DialogOnDismissListener(Action dismiss)
            : this()
        {
            this.dismiss = dismiss;
        }


        /// <summary>
        /// Ignores the dialog argument. With the parameterless constructor, dismiss stays null and
        /// nothing runs.
        /// </summary>
        public void OnDismiss(IDialogInterface dialog)
        {
            if (dismiss != null)
                dismiss();
        }
    }
}
