/*
 * Shows error, prompt and confirm dialogs through IUserDialogs in answer to IPopupSource events.
 * The constructor subscribes once, so an IPopupSource registration must exist before a SmartPopup
 * is built. Alert and confirm use the view model's OkPressedOnSmartPopup as a gate: a request is
 * shown only while the flag is true, the flag is cleared while the dialog is open, and it is set
 * again with IsLoading cleared once the dialog closes.
 */
using Acr.UserDialogs;
using Cirrious.CrossCore;
using Splat;
using System;
using System.Threading.Tasks;

namespace Shared
{
    public class SmartPopup
    {
        public SmartPopup(IUserDialogs userDialog)
        {

            var popupSource = Mvx.Resolve<IPopupSource>();
            popupSource.PopupReported += (sender, args) => Show(args.smartException, args.ViewModel, userDialog, args.Action); 
            popupSource.PromptReported += async (sender, args) => await Prompt(args.Action, args.smartException, userDialog);
            popupSource.ConfirmReported += async (sender, args) => await Confirm(args.ConfirmAction, args.smartException, args.OkText, args.CancelText, userDialog, args.ViewModel);
        }

        /// <summary>
        /// Passes null, so every dialog falls back to UserDialogs.Instance.
        /// </summary>
        public SmartPopup() : this(null)
        {
        }

        private async void Show(SmartException exception, BaseViewModel viewModel, IUserDialogs userDialog, Action<PromptResult> action)
        {
            // A request arriving while the flag is false is dropped, leaving IsLoading true until
            // the open dialog closes.
            if (viewModel != null)
            {
                viewModel.IsLoading = true;
                if (!viewModel.OkPressedOnSmartPopup)
                {
                    viewModel.IsLoading = true;
                    return;
                }
                else
                {
                    viewModel.OkPressedOnSmartPopup = false;
                }
            }
            if (userDialog == null)
            {
                userDialog = UserDialogs.Instance;
            }
            // The same reset and action run both in the SmartConfig callback and after the alert
            // task completes; the action is invoked only when a view model was given.
            await userDialog.AlertAsync(new CustomAlertConfig() { Message = getMessage(exception.code), Config = new SmartConfig(exception, () =>
              {
                  if (viewModel != null)
                  {
                      viewModel.IsLoading = false;
                      viewModel.OkPressedOnSmartPopup = true;
                      action?.Invoke(null);
                  }
              })   });
            if (viewModel != null)
            {
                viewModel.IsLoading = false;
                viewModel.OkPressedOnSmartPopup = true;
                action?.Invoke(null);
            }
        }

        private async Task<bool> Prompt(Action<PromptResult> action, SmartException exception, IUserDialogs userDialog)
        {
            if (userDialog == null)
            {
                userDialog = UserDialogs.Instance;
            }
            // Prompt has no gate; it asks for a numeric password under the localized title alone
            // and then calls action directly, so action must be non-null.
            var promptResult = await userDialog.PromptAsync(new CustomPromptConfig() { InputType = InputType.NumericPassword, Message = LanguageUtils.LocalizedString("Title_" + exception.code), Config = new SmartConfig(exception, action) });
            action(promptResult);

            return true;
        }

        private async Task<bool> Confirm(Action<bool> action, SmartException exception, string okText, string cancelText, IUserDialogs userDialog, BaseViewModel viewModel)
        {
            if (viewModel != null)
            {
                viewModel.IsLoading = true;
                if (!viewModel.OkPressedOnSmartPopup)
                {
                    viewModel.IsLoading = true;
                    return false;
                }
                else
                {
                    viewModel.OkPressedOnSmartPopup = false;
                }
            }

            // Null or empty button texts fall back to the localized okBtn and cancel strings.
            var ok = String.IsNullOrEmpty(okText) ? LanguageUtils.LocalizedString("okBtn") : okText;
            var cancel = String.IsNullOrEmpty(cancelText) ? LanguageUtils.LocalizedString("cancel") : cancelText;
            if (userDialog == null)
            {
                userDialog = UserDialogs.Instance;
            }
            // Unlike Show, the answer is passed to action after the dialog closes even without a
            // view model.
            var confirm = await userDialog.ConfirmAsync(new CustomConfirmConfig() { Message = getMessage(exception.code), OkText = ok, CancelText = cancel ,Config = new SmartConfig(exception, ok, cancel ,(confirmed) =>
             {
                 if(viewModel != null)
                 {
                     viewModel.IsLoading = false;
                     viewModel.OkPressedOnSmartPopup = true;
                     action?.Invoke(confirmed);
                 }
             }) });
            if (viewModel != null)
            {
                viewModel.IsLoading = false;
                viewModel.OkPressedOnSmartPopup = true;
            }
            action?.Invoke(confirm);
            return true;
        }

        private string getMessage(int code)
        {
            var title = LanguageUtils.LocalizedString("Title_" + code);
            // When LocalizedString returns its key unchanged, the description counts as missing
            // and only the title is shown; otherwise a blank line separates title and description.
            // For code 5 with no Description_5 entry, the message is just the Title_5 text.
            var desc = "\n\n" + LanguageUtils.LocalizedString("Description_" + code);
            if(desc == ("\n\n" + "Description_"+code))
            {
                desc = "";
            }
            return title+desc;
        }


    }
}
