/*
 * Shows a SmartException as a popup, a prompt or a confirmation; the callbacks receive the prompt
 * result or the confirm choice, and the OK and Cancel texts are optional.
 */
using Acr.UserDialogs;
using System;

namespace Shared
{
    public interface ISmartPopup
    {
        void PopupDisplayer(SmartException exception, BaseViewModel viewModel, Action<PromptResult> action = null);
        void PromptDisplayer(Action<PromptResult> action, SmartException exception);
        void ConfirmDisplayer(Action<bool> action, SmartException exception, BaseViewModel viewModel, string okText = null, string cancelText = null);
    }
}
