// Stands in for Acr.UserDialogs (dialogs library): the dialog configurations and the prompt's result.
using System;

namespace Acr.UserDialogs
{
	public class AlertConfig
	{
		public string Title { get; set; }
		public string Message { get; set; }
		public string OkText { get; set; } = "Ok";
		public Action OnAction { get; set; }
	}

	public class ConfirmConfig
	{
		public static string DefaultOkText = "Ok";
		public static string DefaultCancelText = "Cancel";

		public string Title { get; set; }
		public string Message { get; set; }
		public string OkText { get; set; } = DefaultOkText;
		public string CancelText { get; set; } = DefaultCancelText;
		public Action<bool> OnAction { get; set; }
	}

	public class PromptConfig
	{
		public string Title { get; set; }
		public string Message { get; set; }
		public string OkText { get; set; } = "Ok";
		public string CancelText { get; set; } = "Cancel";
		public InputType InputType { get; set; }
		public Action<PromptResult> OnAction { get; set; }
	}

	public class PromptResult
	{
		public PromptResult(bool ok, string text)
		{
			Ok = ok;
			Text = text;
		}

		public bool Ok { get; }
		public string Text { get; }
	}

	public enum InputType
	{
		Default,
		DecimalNumber,
		NumericPassword
	}

	public enum MaskType
	{
		Black
	}
}
