/*
 * Exposes three events, popup, prompt and confirm, each carrying PopupEventArgs.
 */
using System;

namespace Shared
{
    public interface IPopupSource
    {
        event EventHandler<PopupEventArgs> PopupReported;
        event EventHandler<PopupEventArgs> PromptReported;
        event EventHandler<PopupEventArgs> ConfirmReported;
    }
}
