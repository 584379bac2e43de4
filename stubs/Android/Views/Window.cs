// A stand-in for the Android host: an activity's or dialog's window, holding its content view.
using System;
using Android.App;
using Android.Content;
using Android.Widget;

namespace Android.Views
{
	public class Window : Java.Lang.Object
	{
		readonly FrameLayout decor;

		public Window(Context context)
		{
			decor = new FrameLayout(context ?? Application.Context) { Id = Android.Resource.Id.Content };
		}

		/// <summary>The window's root: a frame (id `Android.Resource.Id.Content`) holding the content view.</summary>
		public View DecorView => decor;

		public View CurrentFocus { get; internal set; }

		public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

		public void SetContentView(View view)
		{
			decor.RemoveAllViews();
			if (view != null)
				decor.AddView(view);
		}

		/// <summary>
		/// Flags, soft-input mode, background, layout size and gravity are all ignored in this
		/// stub; on Android each of these calls changes the window.
		/// </summary>
		public void AddFlags(WindowManagerFlags flags) { }

		public void ClearFlags(WindowManagerFlags flags) { }

		public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { }

		public void SetSoftInputMode(SoftInput mode) { }

		public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable drawable) { }

		public void SetLayout(int width, int height) { }

		public void SetGravity(GravityFlags gravity) { }
	}

	[Flags]
	public enum WindowManagerFlags
	{
		KeepScreenOn = 0x80,
		Fullscreen = 0x400
	}

	[Flags]
	public enum SoftInput
	{
		StateUnspecified = 0,
		StateHidden = 2,
		StateAlwaysHidden = 3,
		AdjustResize = 0x10,
		AdjustPan = 0x20
	}

	public class WindowManagerLayoutParams : ViewGroup.LayoutParams
	{
		public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }

		public float ScreenBrightness { get; set; } = -1f;

		public GravityFlags Gravity { get; set; }

		public float DimAmount { get; set; }

		/// <summary>
		/// Only the width, height and screen brightness are copied here, and 0 is always returned;
		/// on Android every changed field is copied and the result is a bitmask of what changed.
		/// </summary>
		public int CopyFrom(WindowManagerLayoutParams o)
		{
			Width = o.Width;
			Height = o.Height;
			ScreenBrightness = o.ScreenBrightness;
			return 0;
		}
	}
}
