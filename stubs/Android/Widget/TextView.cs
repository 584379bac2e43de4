// A stand-in for the Android host: text views, buttons and edit texts keep their text and tell their
// listeners when it changes.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public partial class TextView : View
	{
		string text = "";
		readonly List<ITextWatcher> watchers = new List<ITextWatcher>();

		public TextView(Context context) : base(context) { }

		public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		protected TextView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public virtual string Text
		{
			get { return text; }
			set
			{
				var before = text;
				var after = value ?? "";
				// Setting the same text returns here without telling any watcher; Android's
				// setText notifies its watchers even when the text is unchanged.
				if (before == after)
					return;
				Error = null;	// typing takes the field's error away
				foreach (var w in watchers.ToArray())
					w.BeforeTextChanged(new Java.Lang.String(before), 0, before.Length, after.Length);
				text = after;
				TextChanged?.Invoke(this, new TextChangedEventArgs(after, 0, before.Length, after.Length));
				foreach (var w in watchers.ToArray())
					w.OnTextChanged(new Java.Lang.String(after), 0, before.Length, after.Length);
				if (watchers.Count > 0 || AfterTextChanged != null)
				{
					var editable = new Editable(this);
					foreach (var w in watchers.ToArray())
						w.AfterTextChanged(editable);
					AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
				}
			}
		}

		public Java.Lang.ICharSequence TextFormatted
		{
			get { return new Java.Lang.String(Text); }
			set { Text = value?.ToString(); }
		}

		public string Hint { get; set; }

		public Java.Lang.ICharSequence HintFormatted
		{
			get { return Hint == null ? null : new Java.Lang.String(Hint); }
			set { Hint = value?.ToString(); }
		}

		public string Error { get; set; }

		public event EventHandler<TextChangedEventArgs> TextChanged;

		public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

		public event EventHandler<EditorActionEventArgs> EditorAction;

		public void AddTextChangedListener(ITextWatcher watcher) { watchers.Add(watcher); }

		public void RemoveTextChangedListener(ITextWatcher watcher) { watchers.Remove(watcher); }

		public void SetText(string value, BufferType type) { Text = value; }

		public void SetText(Java.Lang.ICharSequence value, BufferType type) { Text = value?.ToString(); }

		public void SetText(int resId) { Text = Context.Resources.GetString(resId); }

		/// <summary>Raises the editor action (e.g. the keyboard's Done key).</summary>
		public void OnEditorAction(Android.Views.InputMethods.ImeAction action)
		{
			// Only the EditorAction event is raised here, and its Handled value is ignored; when
			// the action is not handled, Android goes on with the default behavior, such as moving
			// focus on Next.
			EditorAction?.Invoke(this, new EditorActionEventArgs(false, action, null));
		}

		internal override string DescribedText() => (string.IsNullOrEmpty(Text) && Hint != null ? "(hint) " + Hint : Text)
			+ (string.IsNullOrEmpty(Error) ? "" : " (error) " + Error);

		public enum BufferType
		{
			Normal = 0,
			Spannable = 1,
			Editable = 2
		}

		public class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId, KeyEvent e)
			{
				Handled = handled;
				ActionId = actionId;
				Event = e;
			}

			public bool Handled { get; set; }
			public Android.Views.InputMethods.ImeAction ActionId { get; }
			public KeyEvent Event { get; }
		}

		class Editable : Java.Lang.Object, IEditable
		{
			readonly TextView owner;
			public Editable(TextView owner) { this.owner = owner; }
			public int Length() => owner.Text.Length;
			public char CharAt(int index) => owner.Text[index];
			public override string ToString() => owner.Text;

			/// <summary>
			/// Each edit here goes through the owner's whole Text, so watchers hear of a change
			/// from 0 over the full old and new lengths, not of just the edited range as on
			/// Android.
			/// </summary>
			public IEditable Replace(int start, int end, Java.Lang.ICharSequence text)
			{
				var t = owner.Text;
				owner.Text = t.Substring(0, start) + text + t.Substring(end);
				return this;
			}

			public IEditable Insert(int where, Java.Lang.ICharSequence text) => Replace(where, where, text);
			public IEditable Delete(int start, int end) => Replace(start, end, new Java.Lang.String(""));
			public IEditable Append(Java.Lang.ICharSequence text) => Replace(Length(), Length(), text);
			public void Clear() { owner.Text = ""; }
		}
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context) { Clickable = true; }

		public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }

		public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context) { Focusable = true; }

		public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = true; }

		public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Focusable = true; }

		public int SelectionStart { get; private set; }

		/// <summary>
		/// The index is not checked against the text here, while Android throws for an index
		/// outside the text; no selection end is kept, so SelectAll only moves the start to 0.
		/// </summary>
		public void SetSelection(int index) { SelectionStart = index; }

		public void SelectAll() { SelectionStart = 0; }
	}

	public abstract class CompoundButton : Button
	{
		bool isChecked;

		protected CompoundButton(Context context) : base(context) { }

		protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public virtual bool Checked
		{
			get { return isChecked; }
			set
			{
				if (isChecked == value)
					return;
				isChecked = value;
				CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
				checkedListener?.OnCheckedChanged(this, value);
			}
		}

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		IOnCheckedChangeListener checkedListener;

		public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener) { checkedListener = listener; }

		public void Toggle() { Checked = !Checked; }

		/// <summary>
		/// A disabled button neither toggles nor clicks here, and an enabled one always reports
		/// true; Android toggles whatever the enabled state and returns whether a click listener
		/// ran.
		/// </summary>
		public override bool PerformClick()
		{
			if (!Enabled)
				return false;
			Toggle();
			base.PerformClick();
			return true;
		}

		internal override string DescribedText() => (Checked ? "[x] " : "[ ] ") + base.DescribedText();

		public interface IOnCheckedChangeListener : Java.Lang.IJavaObject
		{
			void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
			public bool IsChecked { get; }
		}
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context) : base(context) { }
		public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class ToggleButton : CompoundButton
	{
		public ToggleButton(Context context) : base(context) { }
		public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}
}

namespace Android.Text
{
	public interface IEditable : Java.Lang.ICharSequence
	{
		IEditable Replace(int start, int end, Java.Lang.ICharSequence text);
		IEditable Insert(int where, Java.Lang.ICharSequence text);
		IEditable Delete(int start, int end);
		IEditable Append(Java.Lang.ICharSequence text);
		void Clear();
	}

	public interface ITextWatcher : Java.Lang.IJavaObject
	{
		void AfterTextChanged(IEditable s);
		void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
		void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
		{
			Text = text;
			Start = start;
			BeforeCount = before;
			AfterCount = after;
		}

		public IEnumerable<char> Text { get; }
		public int Start { get; }
		public int BeforeCount { get; }
		public int AfterCount { get; }
	}

	public class AfterTextChangedEventArgs : EventArgs
	{
		public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
		public IEditable Editable { get; }
	}
}
