// A stand-in for the Android host: dialogs and toasts, shown as part of the host's screen until dismissed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;
using Android.StandIn;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		IDialogInterfaceOnDismissListener dismissListener;
		View content;

		public Dialog(Context context) : this(context, 0) { }

		/// <summary>
		/// The theme id is ignored in this stub, whereas Android applies that theme to the dialog.
		/// </summary>
		public Dialog(Context context, int themeResId)
		{
			Context = context;
			OwnerActivity = context as Activity ?? Host.TopActivity;
			Window = new Window(OwnerActivity);
		}

		public Context Context { get; }

		public Activity OwnerActivity { get; set; }

		public Window Window { get; }

		public bool IsShowing { get; private set; }

		public bool Cancelable { get; private set; } = true;

		public string Title { get; set; }

		public event EventHandler DismissEvent;

		public event EventHandler CancelEvent;

		public event EventHandler ShowEvent;

		public void SetTitle(string title) { Title = title; }

		public void SetCancelable(bool flag) { Cancelable = flag; }

		/// <summary>
		/// This stub ignores the flag, so nothing here ever cancels on an outside touch. On
		/// Android, a touch outside cancels the dialog when the flag is true.
		/// </summary>
		public void SetCanceledOnTouchOutside(bool cancel) { }

		public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) { dismissListener = listener; }

		public virtual void SetContentView(View view) { content = view; Window.SetContentView(view); }

		public virtual void SetContentView(int layoutResID) { SetContentView(LayoutInflater.From(Context).Inflate(layoutResID, null)); }

		public View FindViewById(int id) => content?.FindViewById(id);

		public T FindViewById<T>(int id) where T : View => content?.FindViewById<T>(id);

		public virtual void Show()
		{
			if (IsShowing)
				return;
			IsShowing = true;
			lock (Host.Dialogs) Host.Dialogs.Add(this);
			ShowEvent?.Invoke(this, EventArgs.Empty);
		}

		public virtual void Dismiss()
		{
			if (!IsShowing)
				return;
			IsShowing = false;
			lock (Host.Dialogs) Host.Dialogs.Remove(this);
			dismissListener?.OnDismiss(this);
			DismissEvent?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Here Hide dismisses the dialog and fires the dismiss listeners. On Android, Hide only
		/// hides the window and the dialog is not dismissed.
		/// </summary>
		public void Hide() { Dismiss(); }

		public virtual void Cancel()
		{
			if (!Cancelable)
				return;
			CancelEvent?.Invoke(this, EventArgs.Empty);
			Dismiss();
		}

		/// <summary>Whether the dialog keeps taps from the activity below it.</summary>
		internal virtual bool Modal => true;

		/// <summary>Writes what the dialog shows: its title and message, its view, its buttons.</summary>
		internal virtual void Describe(StringBuilder sb)
		{
			if (!string.IsNullOrEmpty(Title))
				sb.AppendLine("title: " + Title);
			Host.DescribeView(sb, content, 0);
		}

		/// <summary>Presses the clickable view in the dialog whose text is <paramref name="text"/>.</summary>
		internal virtual bool Press(string text)
		{
			var button = content?.Descendants().OfType<TextView>()
				.FirstOrDefault(v => v.Visibility == ViewStates.Visible && v.Text == text && v.IsClickTarget);
			if (button == null)
				return false;
			button.PerformClick();
			return true;
		}
	}

	public class AlertDialog : Dialog
	{
		readonly Dictionary<DialogButtonType, KeyValuePair<string, EventHandler<DialogClickEventArgs>>> buttons =
			new Dictionary<DialogButtonType, KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();

		public AlertDialog(Context context) : base(context) { }

		public AlertDialog(Context context, int themeResId) : base(context, themeResId) { }

		public const int ThemeHoloLight = 3;

		public string Message { get; set; }

		internal string[] Items { get; set; }

		internal EventHandler<DialogClickEventArgs> ItemsHandler { get; set; }

		public void SetMessage(string message) { Message = message; }

		public void SetView(View view) { SetContentView(view); }

		public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
		{
			buttons[(DialogButtonType)whichButton] = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler);
		}

		internal void SetButton(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
		{
			buttons[which] = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler);
		}

		internal override void Describe(StringBuilder sb)
		{
			base.Describe(sb);
			if (!string.IsNullOrEmpty(Message))
				sb.AppendLine("message: " + Message);
			if (Items != null)
				for (int i = 0; i < Items.Length; i++)
					sb.AppendLine("item " + i + ": " + Items[i]);
			foreach (var b in buttons.OrderBy(b => b.Key))
				sb.AppendLine("[" + b.Value.Key + "]");
		}

		internal override bool Press(string text)
		{
			foreach (var b in buttons)
			{
				if (b.Value.Key == text)
				{
					b.Value.Value?.Invoke(this, new DialogClickEventArgs((int)b.Key));
					Dismiss();
					return true;
				}
			}
			if (Items != null)
			{
				int index = Array.IndexOf(Items, text);
				if (index >= 0)
				{
					ItemsHandler?.Invoke(this, new DialogClickEventArgs(index));
					Dismiss();
					return true;
				}
			}
			return base.Press(text);
		}

		public class Builder : Java.Lang.Object
		{
			readonly Context context;
			readonly int theme;
			string title, message;
			View view;
			bool cancelable = true;
			string[] items;
			EventHandler<DialogClickEventArgs> itemsHandler;
			readonly List<Tuple<DialogButtonType, string, EventHandler<DialogClickEventArgs>>> buttons =
				new List<Tuple<DialogButtonType, string, EventHandler<DialogClickEventArgs>>>();

			public Builder(Context context) : this(context, 0) { }

			public Builder(Context context, int theme) { this.context = context; this.theme = theme; }

			public Builder SetTitle(string title) { this.title = title; return this; }
			public Builder SetMessage(string message) { this.message = message; return this; }
			public Builder SetView(View view) { this.view = view; return this; }
			public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }

			public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
			{
				this.items = items;
				itemsHandler = handler;
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				buttons.Add(Tuple.Create(DialogButtonType.Positive, text, handler));
				return this;
			}

			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				buttons.Add(Tuple.Create(DialogButtonType.Negative, text, handler));
				return this;
			}

			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				buttons.Add(Tuple.Create(DialogButtonType.Neutral, text, handler));
				return this;
			}

			public AlertDialog Create()
			{
				var dialog = new AlertDialog(context, theme) { Title = title, Message = message, Items = items, ItemsHandler = itemsHandler };
				dialog.SetCancelable(cancelable);
				if (view != null)
					dialog.SetView(view);
				foreach (var b in buttons)
					dialog.SetButton(b.Item1, b.Item2, b.Item3);
				return dialog;
			}

			public AlertDialog Show()
			{
				var dialog = Create();
				dialog.Show();
				return dialog;
			}
		}
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }
		public int Which { get; }
	}
}

namespace Android.Content
{
	public enum DialogButtonType
	{
		Positive = -1,
		Negative = -2,
		Neutral = -3
	}

	public interface IDialogInterface : Java.Lang.IJavaObject
	{
		void Cancel();
		void Dismiss();
	}

	public interface IDialogInterfaceOnDismissListener : Java.Lang.IJavaObject
	{
		void OnDismiss(IDialogInterface dialog);
	}

	public interface IDialogInterfaceOnShowListener : Java.Lang.IJavaObject
	{
		void OnShow(IDialogInterface dialog);
	}
}

namespace Android.Widget
{
	public enum ToastLength
	{
		Short = 0,
		Long = 1
	}

	public class Toast : Java.Lang.Object
	{
		readonly string text;

		Toast(string text) { this.text = text; }

		/// <summary>
		/// Duration is ignored: the toast stays in Host.Toasts until Cancel. On Android a toast
		/// disappears by itself after its short or long time.
		/// </summary>
		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

		public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.Resources.GetString(resId));

		public void Show()
		{
			lock (Host.Toasts) Host.Toasts.Add(text);
		}

		public void Cancel()
		{
			lock (Host.Toasts) Host.Toasts.Remove(text);
		}

		/// <summary>
		/// Gravity and offsets are ignored here, whereas Android places the toast by them.
		/// </summary>
		public void SetGravity(Android.Views.GravityFlags gravity, int xOffset, int yOffset) { }
	}
}
