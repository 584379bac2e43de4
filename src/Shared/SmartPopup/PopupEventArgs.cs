/*
 * Carries one popup request's data; each constructor fills only the members its kind of popup uses
 * and leaves the rest null or zero.
 */
using Acr.UserDialogs;
using Splat;
using System;

namespace Shared
{
    public class PopupEventArgs : EventArgs
    {
        public SmartException smartException { get; private set; }
        public Action<PromptResult> Action { get; private set; }
        public BaseViewModel ViewModel { get; set; }
        public int Layout { get; private set; }
        public int xOffset { get; private set; }
        public int yOffset { get; private set; }
        public IBitmap Icon { get; private set; }
        public Action<bool> ConfirmAction { get; private set; }
        public string OkText { get; private set; }
        public string CancelText { get; private set; }

        /// <summary>
        /// Exception-only popup: delegates with no view model and no action.
        /// </summary>
        public PopupEventArgs(SmartException smartException) : this(smartException, null, null)
        {
        }

        /// <summary>
        /// ViewModel lets SmartPopup track loading and popup state on the page that raised the
        /// request.
        /// </summary>
        public PopupEventArgs(SmartException exception, BaseViewModel viewModel, Action<PromptResult> action)
        {
            this.smartException = exception;
            this.ViewModel = viewModel;
            this.Action = action;
        }

        /// <summary>
        /// Prompt data: the action receives the prompt result.
        /// </summary>
        public PopupEventArgs(Action<PromptResult> action, SmartException exception)
        {
            this.Action = action;
            this.smartException = exception;
        }
        /// <summary>
        /// Confirm data: ConfirmAction gets the yes or no answer, and null button texts make
        /// SmartPopup use its localized defaults.
        /// </summary>
        public PopupEventArgs(Action<bool> action, SmartException exception, string okText = null, string cancelText = null, BaseViewModel viewModel = null)
        {
            this.ConfirmAction = action;
            this.smartException = exception;
            this.OkText = okText;
            this.CancelText = cancelText;
            this.ViewModel = viewModel;
        }

        /// <summary>
        /// Toast data: only Icon is set.
        /// </summary>
        public PopupEventArgs(IBitmap icon)
        {
            this.Icon = icon;
        }
    }
}
