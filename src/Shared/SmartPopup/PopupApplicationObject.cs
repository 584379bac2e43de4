/*
 * Raises popup requests as events on the main thread: callers resolve it as ISmartPopup and call a
 * Displayer method, which wraps the arguments in PopupEventArgs and fires the matching event.
 * SmartPopup resolves IPopupSource and subscribes to the popup, prompt and confirm events to show
 * the dialogs, while the toast event carries only an icon.
 */
using Acr.UserDialogs;
using Cirrious.CrossCore.Core;
using Splat;
using System;

namespace Shared
{
    public class PopupApplicationObject : MvxMainThreadDispatchingObject, ISmartPopup, IPopupSource
    {

        public void PopupDisplayer(SmartException exception, BaseViewModel viewModel, Action<PromptResult> action)
        {
            // With no subscriber the request is dropped silently; nothing queues it for a later
            // handler.
            if (PopupReported == null)
            {
                return;
            }
            // The event is raised through the MvvmCross main-thread dispatcher, so a call from a
            // background thread still reaches dialog code on the UI thread.
            InvokeOnMainThread(() =>
            {
                PopupReported(this, new PopupEventArgs(exception, viewModel, action));
            });
        }

        public void PromptDisplayer(Action<PromptResult> action, SmartException exception)
        {
            if (PromptReported == null)
            {
                return;
            }
            InvokeOnMainThread(() =>
            {
                PromptReported(this, new PopupEventArgs(action, exception));
            });
        }

        public void ToastDisplayer(IBitmap icon)
        {
            if (ToastReported == null)
            {
                return;
            }
            InvokeOnMainThread(() =>
            {
                ToastReported(this, new PopupEventArgs(icon));
            });
        }

        public void ConfirmDisplayer(Action<bool> action, SmartException exception, BaseViewModel viewModel, string okText = null, string cancelText = null)
        {
            if(ConfirmReported == null)
            {
                return;
            }
            InvokeOnMainThread(() =>
            {
                ConfirmReported(this, new PopupEventArgs(action, exception, okText, cancelText, viewModel));
            });
        }

        public event EventHandler<PopupEventArgs> PopupReported;
        public event EventHandler<PopupEventArgs> PromptReported;
        public event EventHandler<PopupEventArgs> ToastReported;
        public event EventHandler<PopupEventArgs> ConfirmReported;

    }
}
