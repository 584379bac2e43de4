// A stand-in for the Android host: views and view groups. They keep their id, text, visibility, enabled
// state, tag, listeners and children, and click when asked; drawing, measuring and animation do nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.StandIn;
using Android.Util;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8
	}

	public enum LayoutDirection
	{
		Ltr = 0,
		Rtl = 1,
		Inherit = 2,
		Locale = 3
	}

	public interface IViewParent : Java.Lang.IJavaObject
	{
		IViewParent Parent { get; }
	}

	public partial class View : Java.Lang.Object
	{
		public View(Context context) : this(context, null) { }

		public View(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

		public View(Context context, IAttributeSet attrs, int defStyleAttr)
		{
			Context = context;
			Attributes = attrs;
		}

		/// <summary>
		/// Keeps nothing from the handle, so Context and Attributes stay null.
		/// </summary>
		protected View(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }

		public Context Context { get; private set; }

		/// <summary>The layout attributes the view was inflated with (stand-in: lets a binder read `local:MvxBind`).</summary>
		public IAttributeSet Attributes { get; internal set; }

		public virtual int Id { get; set; } = -1;

		public IViewParent Parent { get; internal set; }

		public virtual ViewStates Visibility { get; set; }

		public virtual bool Enabled { get; set; } = true;

		public bool Clickable { get; set; }

		public bool LongClickable { get; set; }

		public bool Focusable { get; set; }

		public bool Selected { get; set; }

		public Java.Lang.Object Tag { get; set; }

		public LayoutDirection LayoutDirection { get; set; }

		public float Alpha { get; set; } = 1f;

		/// <summary>
		/// The Click event and the listener are kept apart here and both run; in Xamarin.Android
		/// the event rides on the click listener, so SetOnClickListener replaces it.
		/// </summary>
		public event EventHandler Click;

		public event EventHandler<LongClickEventArgs> LongClick;

		IOnClickListener clickListener;
		IOnLongClickListener longClickListener;

		public void SetOnClickListener(IOnClickListener listener)
		{
			clickListener = listener;
			Clickable |= listener != null;
		}

		public void SetOnLongClickListener(IOnLongClickListener listener)
		{
			longClickListener = listener;
			LongClickable |= listener != null;
		}

		/// <summary>Whether tapping this view does something (a listener, a Click handler, or a binding).</summary>
		public bool IsClickTarget => clickListener != null || Click != null || Clickable;

		public virtual bool PerformClick()
		{
			// A disabled view returns false without calling anyone; Android's performClick calls
			// the listener whatever the enabled state.
			if (!Enabled)
				return false;
			bool handled = false;
			if (clickListener != null)
			{
				clickListener.OnClick(this);
				handled = true;
			}
			if (Click != null)
			{
				Click(this, EventArgs.Empty);
				handled = true;
			}
			return handled;
		}

		public virtual bool PerformLongClick()
		{
			if (!Enabled)
				return false;
			bool handled = false;
			if (longClickListener != null)
				handled = longClickListener.OnLongClick(this);
			if (LongClick != null)
			{
				var args = new LongClickEventArgs(true);
				LongClick(this, args);
				handled |= args.Handled;
			}
			return handled;
		}

		public View FindViewById(int id) => FindViewTraversal(id);

		public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);

		protected internal virtual View FindViewTraversal(int id) => id == Id ? this : null;

		public View RootView
		{
			get
			{
				View v = this;
				while (v.Parent is View p)
					v = p;
				return v;
			}
		}

		public bool IsFocused => Context is Android.App.Activity a && a.CurrentFocus == this;

		/// <summary>
		/// Takes focus and returns true even when the view is not focusable or not visible; Android
		/// returns false then.
		/// </summary>
		public virtual bool RequestFocus()
		{
			if (Context is Android.App.Activity a)
				a.Window.CurrentFocus = this;
			return true;
		}

		public void ClearFocus()
		{
			if (Context is Android.App.Activity a && a.Window.CurrentFocus == this)
				a.Window.CurrentFocus = null;
		}

		public bool Post(Action action)
		{
			Host.Post(action);
			return true;
		}

		public bool PostDelayed(Action action, long delayMillis)
		{
			Host.Post(action, delayMillis);
			return true;
		}

		/// <summary>Called once the inflater has created the view and its children.</summary>
		protected virtual void OnFinishInflate() { }

		internal void FinishInflate() { OnFinishInflate(); }

		/// <summary>This view and all views below it.</summary>
		public IEnumerable<View> Descendants()
		{
			yield return this;
			foreach (var child in DescribedChildren())
				foreach (var d in child.Descendants())
					yield return d;
		}

		// ---- how the host prints it --------------------------------------------------------------------

		/// <summary>One line for the screen dump, or null to show only the children.</summary>
		internal virtual string DescribeSelf()
		{
			var id = ResourceTable.IdName(Id);
			var text = DescribedText();
			if (id == null && string.IsNullOrEmpty(text))
				return null;
			var line = GetType().Name;
			if (id != null)
				line += " #" + id;
			if (!string.IsNullOrEmpty(text))
				line += " \"" + text.Replace("\n", "\\n") + "\"";
			if (Visibility != ViewStates.Visible)
				line += " (" + Visibility.ToString().ToLowerInvariant() + ")";
			if (!Enabled)
				line += " (disabled)";
			return line;
		}

		internal virtual string DescribedText() => null;

		internal virtual IEnumerable<View> DescribedChildren() => Enumerable.Empty<View>();

		/// <summary>Handles the back key before the activity does (an open drawer closes); false when it does not.</summary>
		internal virtual bool HandleBack() => false;

		/// <summary>Taps row n of a list view; plain views have no rows.</summary>
		internal virtual void PerformRowClick(int n)
		{
			throw new InvalidOperationException(GetType().Name + " has no rows");
		}

		public interface IOnClickListener : Java.Lang.IJavaObject
		{
			void OnClick(View v);
		}

		public interface IOnLongClickListener : Java.Lang.IJavaObject
		{
			bool OnLongClick(View v);
		}

		public class LongClickEventArgs : EventArgs
		{
			public LongClickEventArgs(bool handled) { Handled = handled; }
			public bool Handled { get; set; }
		}
	}

	public partial class ViewGroup : View, IViewParent
	{
		readonly List<View> children = new List<View>();

		public ViewGroup(Context context) : base(context) { }

		public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		protected ViewGroup(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public int ChildCount => children.Count;

		public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

		public int IndexOfChild(View child) => children.IndexOf(child);

		public virtual void AddView(View child) { AddView(child, -1); }

		public virtual void AddView(View child, int index)
		{
			// A child that already has a parent is moved here, where Android throws
			// IllegalStateException; an index past the end appends instead of throwing.
			if (child.Parent is ViewGroup old)
				old.RemoveView(child);
			if (index < 0 || index > children.Count)
				children.Add(child);
			else
				children.Insert(index, child);
			child.Parent = this;
		}

		public virtual void AddView(View child, LayoutParams layoutParams)
		{
			AddView(child, -1);
			child.LayoutParameters = layoutParams;
		}

		public virtual void AddView(View child, int index, LayoutParams layoutParams)
		{
			AddView(child, index);
			child.LayoutParameters = layoutParams;
		}

		public virtual void RemoveView(View view)
		{
			if (children.Remove(view))
				view.Parent = null;
		}

		public void RemoveViewAt(int index) { RemoveView(GetChildAt(index)); }

		public void RemoveViews(int start, int count)
		{
			foreach (var v in children.Skip(start).Take(count).ToList())
				RemoveView(v);
		}

		public virtual void RemoveAllViews()
		{
			foreach (var v in children.ToList())
				RemoveView(v);
		}

		protected internal override View FindViewTraversal(int id)
		{
			if (id == Id)
				return this;
			foreach (var child in children.ToList())
			{
				var found = child.FindViewTraversal(id);
				if (found != null)
					return found;
			}
			return null;
		}

		internal override IEnumerable<View> DescribedChildren() => children.ToList();
	}
}
