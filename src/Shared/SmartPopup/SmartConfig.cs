/*
 * Built only through the public constructors, each of which first runs the private one to fill
 * Title, Description and Type, then stores one kind of callback: a dismiss action, a prompt-result
 * action, or OK/Cancel texts with a bool action. All properties have private setters, so a config
 * cannot change once it is made.
 */
using Acr.UserDialogs;
using System;

namespace Shared
{
    // What the app's dialogs show for a SmartException: its localized Title_<code>/Description_<code>, its level, and the callbacks.
    public class SmartConfig
    {
        public string Title { get; private set; }
        public string Description { get; private set; }
        public ExceptionLevel Type { get; private set; }
        public string OkText { get; private set; }
        public string CancelText { get; private set; }
        public bool ShowOptionalFastLoginPin { get; private set; }
        public Action Dismiss { get; private set; }
        public Action<bool> OKAction { get; private set; }
        public Action<PromptResult> ResultAction { get; private set; }

        private SmartConfig(SmartException exception)
        {
            Title = LanguageUtils.LocalizedString("Title_" + exception.code);
            var description = LanguageUtils.LocalizedString("Description_" + exception.code);
            // When the lookup returns the key itself, as when code 105 gives back
            // "Description_105", Description becomes empty instead of showing the raw key; Title
            // gets no such check.
            Description = description == "Description_" + exception.code ? "" : description;
            Type = exception.level;
        }

        public SmartConfig(SmartException exception, Action dismiss) : this(exception)
        {
            Dismiss = dismiss;
        }

        public SmartConfig(SmartException exception, Action<PromptResult> resultAction) : this(exception)
        {
            ResultAction = resultAction;
        }

        public SmartConfig(SmartException exception, string okText, string cancelText, Action<bool> okAction) : this(exception)
        {
            OkText = okText;
            CancelText = cancelText;
            OKAction = okAction;
        }
    }
}
