// Stands in for Acr.UserDialogs (dialogs library): alerts, confirms and prompts show as Android dialogs on the host's screen; the loading indicator is the screen's loading line.
using System;
using System.Threading.Tasks;
using Android.App;
using Android.StandIn;
using Acr.UserDialogs.Builders;

namespace Acr.UserDialogs
{
	public static class UserDialogs
	{
		static IUserDialogs instance;

		public static IUserDialogs Instance
		{
			get { return instance ?? (instance = new UserDialogsImpl()); }
			set { instance = value; }
		}
	}

	public interface IUserDialogs
	{
		IDisposable Alert(AlertConfig config);
		IDisposable Confirm(ConfirmConfig config);
		IDisposable Prompt(PromptConfig config);
		Task AlertAsync(AlertConfig config);
		Task<bool> ConfirmAsync(ConfirmConfig config);
		Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null);
		Task<PromptResult> PromptAsync(PromptConfig config);
		IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);
		void HideLoading();
	}

	public interface IProgressDialog : IDisposable
	{
		bool IsShowing { get; }
		void Show();
		void Hide();
	}

	public class UserDialogsImpl : IUserDialogs
	{
		readonly Func<Activity> getTopActivity;
		IProgressDialog loading;

		public UserDialogsImpl() : this(() => Host.TopActivity) { }

		public UserDialogsImpl(Func<Activity> getTopActivity) { this.getTopActivity = getTopActivity; }

		public virtual IDisposable Alert(AlertConfig config) => Present(activity => AlertBuilder.Build(activity, config));

		public virtual IDisposable Confirm(ConfirmConfig config) => Present(activity => ConfirmBuilder.Build(activity, config));

		public virtual IDisposable Prompt(PromptConfig config) => Present(activity => PromptBuilder.Build(activity, config));

		IDisposable Present(Func<Activity, AlertDialog> build)
		{
			var activity = getTopActivity();
			var dialog = build(activity);
			activity.RunOnUiThread(dialog.Show);
			return dialog;
		}

		public Task AlertAsync(AlertConfig config)
		{
			var done = new TaskCompletionSource<object>();
			config.OnAction = () => done.TrySetResult(null);
			Alert(config);
			return done.Task;
		}

		public Task<bool> ConfirmAsync(ConfirmConfig config)
		{
			var done = new TaskCompletionSource<bool>();
			config.OnAction = ok => done.TrySetResult(ok);
			Confirm(config);
			return done.Task;
		}

		public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null)
		{
			return ConfirmAsync(new ConfirmConfig { Message = message, Title = title, OkText = okText ?? ConfirmConfig.DefaultOkText, CancelText = cancelText ?? ConfirmConfig.DefaultCancelText });
		}

		public Task<PromptResult> PromptAsync(PromptConfig config)
		{
			var done = new TaskCompletionSource<PromptResult>();
			config.OnAction = result => done.TrySetResult(result);
			Prompt(config);
			return done.Task;
		}

		/// <summary>
		/// onCancel, cancelText and maskType are ignored in this stub, unlike the library, whose
		/// loading dialog offers a cancel button that calls onCancel; here the title only becomes
		/// Host.Loading.
		/// </summary>
		public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
		{
			loading?.Hide();
			loading = new LoadingLine(title ?? "");
			if (show)
				loading.Show();
			return loading;
		}

		public void HideLoading() { loading?.Hide(); }

		class LoadingLine : IProgressDialog
		{
			readonly string title;
			public LoadingLine(string title) { this.title = title; }
			public bool IsShowing { get; private set; }
			public void Show() { IsShowing = true; Host.Loading = title; }
			public void Hide()
			{
				if (IsShowing && Host.Loading == title)
					Host.Loading = null;
				IsShowing = false;
			}
			public void Dispose() { Hide(); }
		}
	}
}
