// A stand-in for the Android host: adapters and the views they fill (ListView, GridView, Spinner). On each
// layout pass — posted to the main thread when the adapter is set or says its data changed — the view asks
// its adapter for the view of every row and keeps the rows as its children, so the screen shows them; a tap
// on row n raises the item-click (lists) or selects item n (spinners).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.StandIn;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public interface IAdapter : Java.Lang.IJavaObject
	{
		int Count { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
	}

	public interface IListAdapter : IAdapter
	{
	}

	public interface ISpinnerAdapter : IAdapter
	{
		View GetDropDownView(int position, View convertView, ViewGroup parent);
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
	{
		/// <summary>Raised by <see cref="NotifyDataSetChanged"/>: the views showing this adapter lay out again.</summary>
		internal event Action Changed;

		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int position);
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);
		public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);

		public void NotifyDataSetChanged() { Changed?.Invoke(); }
	}

	/// <summary>Rows are text views (the layout given, or a plain TextView) showing each item's ToString().</summary>
	public class ArrayAdapter<T> : BaseAdapter
	{
		readonly Context context;
		readonly int resource;
		readonly List<object> items = new List<object>();
		int dropDownResource;

		public ArrayAdapter(Context context, int resource) { this.context = context; this.resource = resource; }

		public ArrayAdapter(Context context, int resource, IList<T> objects) : this(context, resource)
		{
			foreach (var o in objects)
				items.Add(o);
		}

		public void SetDropDownViewResource(int resource) { dropDownResource = resource; }

		public void AddAll(ICollection collection)
		{
			foreach (var o in collection)
				items.Add(o);
			NotifyDataSetChanged();
		}

		public override int Count => items.Count;

		public override Java.Lang.Object GetItem(int position) => new JavaValue(items[position]);

		public override long GetItemId(int position) => position;

		public override View GetView(int position, View convertView, ViewGroup parent) => Row(resource, position, parent);

		public override View GetDropDownView(int position, View convertView, ViewGroup parent) =>
			Row(dropDownResource != 0 ? dropDownResource : resource, position, parent);

		View Row(int layout, int position, ViewGroup parent)
		{
			View row;
			if (layout == 0 || ResourceTable.Name("Layout", layout) == null || layout == Android.Resource.Layout.SimpleSpinnerItem || layout == Android.Resource.Layout.SimpleSpinnerDropDownItem)
				row = new TextView(context) { Id = Android.Resource.Id.Text1 };
			else
				row = LayoutInflater.From(context).Inflate(layout, parent, false);
			var text = row as TextView ?? row.Descendants().OfType<TextView>().First();
			text.Text = items[position]?.ToString();
			return row;
		}

		class JavaValue : Java.Lang.Object
		{
			readonly object value;
			public JavaValue(object value) { this.value = value; }
			public override object Value => value;
			public override string ToString() => value?.ToString();
		}
	}

	public abstract class AdapterView : ViewGroup
	{
		bool layoutPosted;
		IAdapter shown;

		protected AdapterView(Context context) : base(context) { }
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		internal IAdapter RawAdapter => shown;

		/// <summary>Shows this adapter: lays out its rows now and whenever it says its data changed.</summary>
		internal void Show(IAdapter adapter)
		{
			if (shown is BaseAdapter old)
				old.Changed -= RequestRows;
			shown = adapter;
			if (adapter is BaseAdapter fresh)
				fresh.Changed += RequestRows;
			RequestRows();
		}

		public int Count => shown?.Count ?? 0;

		public IOnItemClickListener OnItemClickListener { get; set; }

		public IOnItemSelectedListener OnItemSelectedListener { get; set; }

		public event EventHandler<ItemClickEventArgs> ItemClick;

		public event EventHandler<ItemSelectedEventArgs> ItemSelected;

		void RequestRows()
		{
			if (layoutPosted)
				return;
			layoutPosted = true;
			Host.Post(LayoutRows);
		}

		/// <summary>The layout pass: a fresh view for every row from the adapter, kept as the children.</summary>
		internal virtual void LayoutRows()
		{
			layoutPosted = false;
			RemoveAllViews();
			if (shown == null)
				return;
			for (int i = 0; i < shown.Count; i++)
				AddView(RowView(i));
		}

		internal virtual View RowView(int position) => shown.GetView(position, null, this);

		/// <summary>Lays out now if a layout pass is still waiting (so a tap finds the rows).</summary>
		internal void EnsureRows()
		{
			if (layoutPosted)
				LayoutRows();
		}

		internal bool PerformItemClick(View view, int position, long id)
		{
			bool handled = false;
			if (OnItemClickListener != null)
			{
				OnItemClickListener.OnItemClick(this, view, position, id);
				handled = true;
			}
			if (ItemClick != null)
			{
				ItemClick(this, new ItemClickEventArgs(this, view, position, id));
				handled = true;
			}
			return handled;
		}

		internal void RaiseItemSelected(int position)
		{
			if (position < 0 || position >= Count)
			{
				OnItemSelectedListener?.OnNothingSelected(this);
				return;
			}
			var view = GetChildAt(position);
			long id = shown.GetItemId(position);
			OnItemSelectedListener?.OnItemSelected(this, view, position, id);
			ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, id));
		}

		internal override void PerformRowClick(int n)
		{
			EnsureRows();
			if (n < 0 || n >= ChildCount)
				throw new ArgumentOutOfRangeException(nameof(n), GetType().Name + " has " + ChildCount + " rows");
			GetChildAt(n).Touched();
			PerformItemClick(GetChildAt(n), n, shown.GetItemId(n));
		}

		public interface IOnItemClickListener : Java.Lang.IJavaObject
		{
			void OnItemClick(AdapterView parent, View view, int position, long id);
		}

		public interface IOnItemSelectedListener : Java.Lang.IJavaObject
		{
			void OnItemSelected(AdapterView parent, View view, int position, long id);
			void OnNothingSelected(AdapterView parent);
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
			{
				Parent = parent;
				View = view;
				Position = position;
				Id = id;
			}

			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}

		public class ItemSelectedEventArgs : ItemClickEventArgs
		{
			public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
		}
	}

	public abstract class AbsListView : AdapterView
	{
		IListAdapter adapter;

		protected AbsListView(Context context) : base(context) { }
		protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public virtual IListAdapter Adapter
		{
			get { return adapter; }
			set { adapter = value; Show(value); }
		}

	}

	public class ListView : AbsListView
	{
		public ListView(Context context) : base(context) { }
		public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public void SetSelectionFromTop(int position, int y) { }
	}

	public class GridView : AbsListView
	{
		public GridView(Context context) : base(context) { }
		public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public enum SpinnerMode
	{
		Dialog = 0,
		Dropdown = 1
	}

	/// <summary>
	/// Selects one item. As on Android, the listener hears of the selection on the layout pass after it
	/// changed (also the first one when the adapter is set); a tap on row n is a touch, a click that opens
	/// the list, the choice of item n and the list closing.
	/// </summary>
	public class Spinner : AdapterView
	{
		ISpinnerAdapter adapter;
		int selected = -1, announced = -1;

		public Spinner(Context context) : base(context) { }
		public Spinner(Context context, SpinnerMode mode) : base(context) { }
		public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		public Spinner(Context context, IAttributeSet attrs, int defStyleAttr, SpinnerMode mode) : base(context, attrs, defStyleAttr) { }

		public virtual ISpinnerAdapter Adapter
		{
			get { return adapter; }
			set
			{
				adapter = value;
				selected = value != null && value.Count > 0 ? 0 : -1;
				announced = -1;
				Show(value);
			}
		}

		public void SetSelection(int position)
		{
			selected = position;
			Host.Post(Announce);
		}

		internal override View RowView(int position) => adapter.GetDropDownView(position, null, this);

		internal override void LayoutRows()
		{
			base.LayoutRows();
			Announce();
		}

		void Announce()
		{
			if (adapter == null || selected == announced)
				return;
			announced = selected;
			RaiseItemSelected(selected);
		}

		internal override string DescribedText()
		{
			var row = selected >= 0 ? GetChildAt(selected) : null;
			var text = row?.Descendants().OfType<TextView>().FirstOrDefault()?.Text;
			return text == null ? null : "[" + text + "]";
		}

		internal override void PerformRowClick(int n)
		{
			EnsureRows();
			if (n < 0 || n >= ChildCount)
				throw new ArgumentOutOfRangeException(nameof(n), "the spinner has " + ChildCount + " items");
			Touched();
			PerformClick();
			selected = n;
			Announce();
			OnWindowFocusChanged(true);
		}
	}
}
