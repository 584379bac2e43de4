// A stand-in for the Android host: the support library's helpers and layouts the app uses. Permissions are
// granted, colours and drawables are plain values, the drawer only opens and closes (telling its
// listeners; the back key closes it), the refresh layout only keeps its state.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.StandIn;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.Content
{
	public static class ContextCompat
	{
		public static Drawable GetDrawable(Context context, int id) => new Drawable { ResourceId = id };

		public static int GetColor(Context context, int id) => context.GetColor(id);

		public static Permission CheckSelfPermission(Context context, string permission) => Permission.Granted;
	}
}

namespace Android.Support.V4.App
{
	/// <summary>The user grants every permission asked for.</summary>
	public static class ActivityCompat
	{
		public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => false;

		public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
		{
			var granted = permissions.Select(p => Permission.Granted).ToArray();
			Host.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, granted));
		}
	}
}

namespace Android.Support.V4.Widget
{
	using View = Android.Views.View;

	/// <summary>Its last child is the drawer: hidden from the screen while closed.</summary>
	public class DrawerLayout : ViewGroup
	{
		readonly List<IDrawerListener> listeners = new List<IDrawerListener>();
		bool open;

		public DrawerLayout(Context context) : base(context) { }
		public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

		View Drawer => ChildCount > 1 ? GetChildAt(ChildCount - 1) : null;

		public void AddDrawerListener(IDrawerListener listener) { listeners.Add(listener); }

		public bool IsDrawerOpen(int gravity) => open;

		public void OpenDrawer(int gravity)
		{
			if (open)
				return;
			open = true;
			foreach (var l in listeners.ToList())
				l.OnDrawerOpened(Drawer);
		}

		public void CloseDrawer(int gravity)
		{
			if (!open)
				return;
			open = false;
			foreach (var l in listeners.ToList())
				l.OnDrawerClosed(Drawer);
		}

		internal override bool HandleBack()
		{
			if (!open)
				return false;
			CloseDrawer(0);
			return true;
		}

		internal override string DescribeSelf() => base.DescribeSelf() ?? (open ? "DrawerLayout (open)" : null);

		internal override IEnumerable<View> DescribedChildren() => open ? base.DescribedChildren() : base.DescribedChildren().Where(v => v != Drawer);

		public interface IDrawerListener : Java.Lang.IJavaObject
		{
			void OnDrawerClosed(View drawerView);
			void OnDrawerOpened(View drawerView);
			void OnDrawerSlide(View drawerView, float slideOffset);
			void OnDrawerStateChanged(int newState);
		}
	}

	public class SwipeRefreshLayout : ViewGroup
	{
		IOnRefreshListener listener;

		public SwipeRefreshLayout(Context context) : base(context) { }
		public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public bool Refreshing { get; set; }

		public void SetOnRefreshListener(IOnRefreshListener listener) { this.listener = listener; }

		/// <summary>A pull down on the list (stand-in: the host's "row" command on it with any n).</summary>
		internal override void PerformRowClick(int n)
		{
			Refreshing = true;
			listener?.OnRefresh();
		}

		public interface IOnRefreshListener : Java.Lang.IJavaObject
		{
			void OnRefresh();
		}
	}
}

namespace Android.Support.Constraints
{
	public class ConstraintLayout : ViewGroup
	{
		public ConstraintLayout(Context context) : base(context) { }
		public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}
}

namespace Android.Support.Graphics.Drawable
{
	public class VectorDrawableCompat : Android.Graphics.Drawables.Drawable
	{
		public static VectorDrawableCompat Create(Android.Content.Res.Resources res, int resId, Android.Content.Res.Resources.Theme theme) =>
			new VectorDrawableCompat { ResourceId = resId };
	}
}
