// Stands in for Acr.UserDialogs (dialogs library): the builders of the default alert, confirm and prompt dialogs.
using Android.App;
using Android.Widget;

namespace Acr.UserDialogs.Builders
{
	public static class AlertBuilder
	{
		public static AlertDialog Build(Activity activity, AlertConfig config)
		{
			return new AlertDialog.Builder(activity).SetTitle(config.Title).SetMessage(config.Message).SetCancelable(false)
				.SetPositiveButton(config.OkText, (s, e) => config.OnAction?.Invoke()).Create();
		}
	}

	public static class ConfirmBuilder
	{
		public static AlertDialog Build(Activity activity, ConfirmConfig config)
		{
			return new AlertDialog.Builder(activity).SetTitle(config.Title).SetMessage(config.Message).SetCancelable(false)
				.SetPositiveButton(config.OkText, (s, e) => config.OnAction?.Invoke(true))
				.SetNegativeButton(config.CancelText, (s, e) => config.OnAction?.Invoke(false)).Create();
		}
	}

	public static class PromptBuilder
	{
		public static AlertDialog Build(Activity activity, PromptConfig config)
		{
			// config.InputType is ignored in this stub, unlike the library, which sets the text
			// field's input type from it, so a NumericPassword prompt is not masked here.
			var input = new EditText(activity) { Id = Android.Resource.Id.Edit };
			return new AlertDialog.Builder(activity).SetTitle(config.Title).SetMessage(config.Message).SetView(input).SetCancelable(false)
				.SetPositiveButton(config.OkText, (s, e) => config.OnAction?.Invoke(new PromptResult(true, input.Text)))
				.SetNegativeButton(config.CancelText, (s, e) => config.OnAction?.Invoke(new PromptResult(false, input.Text))).Create();
		}
	}
}
