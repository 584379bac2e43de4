/*
 * Runs a given action 250 ms after a dialog is shown. The wait and the action both happen on a
 * thread-pool thread, so the action must post any UI work to the UI thread itself.
 */
using Android.Content;
using Android.Runtime;
using System;
using System.Threading.Tasks;

namespace com.mivalin.android.core
{
    public class DialogOnShowListener : Java.Lang.Object, IDialogInterfaceOnShowListener
    {
        Action OnShowAction;
        public DialogOnShowListener(Action onShow)
        {
            OnShowAction = onShow;
        }

        public async void OnShow(IDialogInterface dialog)
        {
            await invokeOnShow();
        }

        async Task invokeOnShow()
        {
            await Task.Run(() =>
            {
                System.Threading.Thread.Sleep(250);
                
                OnShowAction?.Invoke();

            });
        }
    }
}
