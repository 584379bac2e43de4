// A stand-in for the Android host: the support library's RecyclerView. On each layout pass — posted to the
// main thread when the adapter is set or notifies a change — it asks the adapter for the view type of every
// row, creates a holder (OnCreateViewHolder) where it has none of that type for the row, binds it
// (OnBindViewHolder) and keeps the rows' item views as its children, so the screen shows them. A tap on
// row n is a click on that row's item view (or on the first view in it that takes taps). Layout managers,
// decorations and the touch helper lay out, draw and swipe nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.StandIn;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
	public class RecyclerView : ViewGroup
	{
		Adapter adapter;
		LayoutManager layoutManager;
		readonly List<ViewHolder> holders = new List<ViewHolder>();
		readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
		readonly HashSet<int> changed = new HashSet<int>();
		bool fullLayout, layoutPosted;

		public RecyclerView(Context context) : base(context) { }
		public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

		public bool HasFixedSize { get; set; }

		public Adapter GetAdapter() => adapter;

		public virtual void SetAdapter(Adapter adapter)
		{
			this.adapter?.Observers.Remove(this);
			this.adapter = adapter;
			holders.Clear();
			RemoveAllViews();
			if (adapter != null)
			{
				adapter.Observers.Add(this);
				adapter.OnAttachedToRecyclerView(this);
			}
			RequestRows(null);
		}

		public LayoutManager GetLayoutManager() => layoutManager;

		public virtual void SetLayoutManager(LayoutManager layout)
		{
			layoutManager = layout;
			if (layout != null)
				layout.RecyclerView = this;
		}

		public void AddItemDecoration(ItemDecoration decor) { decorations.Add(decor); }

		public void SmoothScrollToPosition(int position) { }

		public ViewHolder FindViewHolderForAdapterPosition(int position)
		{
			EnsureRows();
			return position >= 0 && position < holders.Count ? holders[position] : null;
		}

		public int GetChildAdapterPosition(View child) => holders.FindIndex(h => h.ItemView == child);

		/// <summary>Asks for a layout pass: of all rows (positions null) or of the rows given.</summary>
		internal void RequestRows(IEnumerable<int> positions)
		{
			if (positions == null)
				fullLayout = true;
			else
				changed.UnionWith(positions);
			if (layoutPosted)
				return;
			layoutPosted = true;
			Host.Post(LayoutRows);
		}

		void EnsureRows()
		{
			if (layoutPosted)
				LayoutRows();
		}

		/// <summary>The layout pass: a bound holder for every row, the rows' item views as the children.</summary>
		void LayoutRows()
		{
			layoutPosted = false;
			var rebind = fullLayout ? null : changed.ToList();
			fullLayout = false;
			changed.Clear();
			if (adapter == null)
				return;
			int count = adapter.ItemCount;
			if (holders.Count > count)
				holders.RemoveRange(count, holders.Count - count);
			for (int i = 0; i < count; i++)
			{
				bool isNew = i >= holders.Count;
				if (!isNew && rebind != null && !rebind.Contains(i))
					continue;
				int type = adapter.GetItemViewType(i);
				var holder = isNew ? null : holders[i];
				if (holder == null || holder.ItemViewType != type)
				{
					holder = adapter.OnCreateViewHolder(this, type);
					holder.ItemViewType = type;
				}
				holder.Position = i;
				if (isNew)
					holders.Add(holder);
				else
					holders[i] = holder;
				adapter.OnBindViewHolder(holder, i);
			}
			RemoveAllViews();
			foreach (var holder in holders)
				AddView(holder.ItemView);
		}

		internal override void PerformRowClick(int n)
		{
			EnsureRows();
			if (n < 0 || n >= holders.Count)
				throw new ArgumentOutOfRangeException(nameof(n), "the list has " + holders.Count + " rows");
			var row = holders[n].ItemView;	// a row that takes no tap itself passes it to what it holds (e.g. its checkbox)
			(row.IsClickTarget ? row : row.Descendants().FirstOrDefault(v => v.IsClickTarget && v.Visibility == ViewStates.Visible) ?? row).PerformClick();
		}

		public abstract class Adapter : Java.Lang.Object
		{
			internal readonly List<RecyclerView> Observers = new List<RecyclerView>();

			public abstract int ItemCount { get; }
			public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
			public abstract void OnBindViewHolder(ViewHolder holder, int position);
			public virtual int GetItemViewType(int position) => 0;
			public virtual long GetItemId(int position) => -1;
			public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }

			void Notify(IEnumerable<int> positions)
			{
				foreach (var view in Observers.ToList())
					view.RequestRows(positions);
			}

			public void NotifyDataSetChanged() { Notify(null); }
			public void NotifyItemChanged(int position) { Notify(new[] { position }); }
			public void NotifyItemRangeChanged(int positionStart, int itemCount) { Notify(Enumerable.Range(positionStart, Math.Max(0, itemCount))); }
			public void NotifyItemInserted(int position) { Notify(null); }
			public void NotifyItemRemoved(int position) { Notify(null); }
		}

		public abstract class ViewHolder : Java.Lang.Object
		{
			protected ViewHolder(View itemView)
			{
				ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView));
			}

			protected ViewHolder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

			public View ItemView { get; }

			internal int Position { get; set; } = -1;

			public int AdapterPosition => Position;

			public int LayoutPosition => Position;

			public int ItemViewType { get; internal set; }
		}

		public abstract class LayoutManager : Java.Lang.Object
		{
			internal RecyclerView RecyclerView { get; set; }
		}

		public abstract class ItemDecoration : Java.Lang.Object
		{
			public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) { }
		}

		public class State : Java.Lang.Object
		{
		}
	}

	public class LinearLayoutManager : RecyclerView.LayoutManager
	{
		public const int Horizontal = 0;
		public const int Vertical = 1;

		public LinearLayoutManager(Context context) : this(context, Vertical, false) { }

		public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { }

		/// <summary>Every row is on the stand-in's screen: the first and last are visible.</summary>
		public int FindFirstVisibleItemPosition() => RecyclerView?.ChildCount > 0 ? 0 : -1;

		public int FindLastVisibleItemPosition() => (RecyclerView?.ChildCount ?? 0) - 1;
	}

	public class GridLayoutManager : LinearLayoutManager
	{
		public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }

		public int SpanCount { get; set; }
	}
}

namespace Android.Support.V7.Widget.Helper
{
	using RecyclerView = Android.Support.V7.Widget.RecyclerView;

	/// <summary>Attaches swipe and drag handling to a list; the stand-in has no gestures, so nothing is swiped.</summary>
	public class ItemTouchHelper : RecyclerView.ItemDecoration
	{
		public const int Left = 4;
		public const int Right = 8;
		public const int ActionStateSwipe = 1;

		public ItemTouchHelper(Callback callback) { }

		public void AttachToRecyclerView(RecyclerView recyclerView) { recyclerView?.AddItemDecoration(this); }

		public abstract class Callback : Java.Lang.Object
		{
			public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
			public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
			public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
			public virtual float GetSwipeThreshold(RecyclerView.ViewHolder viewHolder) => 0.5f;
			public virtual float GetSwipeEscapeVelocity(float defaultValue) => defaultValue;
			public virtual float GetSwipeVelocityThreshold(float defaultValue) => defaultValue;
			public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }

			public static int MakeMovementFlags(int dragFlags, int swipeFlags) =>
				(swipeFlags | dragFlags) | (swipeFlags << 8) | (dragFlags << 16);
		}

		public abstract class SimpleCallback : Callback
		{
			readonly int dragDirs, swipeDirs;

			protected SimpleCallback(int dragDirs, int swipeDirs)
			{
				this.dragDirs = dragDirs;
				this.swipeDirs = swipeDirs;
			}

			public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) =>
				MakeMovementFlags(dragDirs, swipeDirs);
		}
	}
}
