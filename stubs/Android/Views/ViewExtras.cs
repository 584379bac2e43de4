// A stand-in for the Android host: what views have beyond id, text and children — size and position
// (a view is as big as its layout params say, else 0), background, touch listeners, tags and property
// animators (which set their end values at once) — and the touch, gesture and display types.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.StandIn;

namespace Android.Views
{
	public enum TextAlignment
	{
		Inherit = 0,
		Gravity = 1,
		TextStart = 2,
		TextEnd = 3,
		Center = 4,
		ViewStart = 5,
		ViewEnd = 6
	}

	public partial class View
	{
		readonly Dictionary<int, Java.Lang.Object> keyedTags = new Dictionary<int, Java.Lang.Object>();
		IOnTouchListener touchListener;
		int measuredWidth, measuredHeight;

		public int Width => Size(LayoutParameters?.Width ?? 0, measuredWidth);
		public int Height => Size(LayoutParameters?.Height ?? 0, measuredHeight);
		static int Size(int param, int measured) => param > 0 ? param : measured;

		public int Left { get; set; }
		public int Top { get; set; }
		public int Right => Left + Width;
		public int Bottom => Top + Height;

		public int MeasuredWidth => measuredWidth;
		public int MeasuredHeight => measuredHeight;

		public float TranslationX { get; set; }
		public float TranslationY { get; set; }

		public float GetX() => Left + TranslationX;
		public float GetY() => Top + TranslationY;
		public void SetX(float x) { TranslationX = x - Left; }
		public void SetY(float y) { TranslationY = y - Top; }

		public TextAlignment TextAlignment { get; set; }

		public bool KeepScreenOn { get; set; }

		/// <summary>The drawable resource id of the background (0 when none or not from a resource).</summary>
		public int BackgroundResource { get; private set; }

		public Android.Graphics.Drawables.Drawable Background { get; set; }

		public void SetBackgroundResource(int resid) { BackgroundResource = resid; Background = null; }

		public void SetBackgroundColor(Color color) { Background = new Android.Graphics.Drawables.ColorDrawable(color); BackgroundResource = 0; }

		public void SetPadding(int left, int top, int right, int bottom) { }

		public void RequestLayout() { }

		protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) { SetMeasuredDimension(0, 0); }

		protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
		{
			this.measuredWidth = measuredWidth;
			this.measuredHeight = measuredHeight;
		}

		public void GetLocationOnScreen(int[] location)
		{
			location[0] = (int)GetX();
			location[1] = (int)GetY();
		}

		public void GetLocationInWindow(int[] location) { GetLocationOnScreen(location); }

		public bool GetGlobalVisibleRect(Rect r)
		{
			r.Left = Left;
			r.Top = Top;
			r.Right = Right;
			r.Bottom = Bottom;
			return Visibility == ViewStates.Visible;
		}

		public void SetTag(int key, Java.Lang.Object tag) { keyedTags[key] = tag; }

		public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

		public void StartAnimation(Android.Views.Animations.Animation animation) { }

		public virtual void OnWindowFocusChanged(bool hasWindowFocus) { }

		public void SetOnTouchListener(IOnTouchListener listener) { touchListener = listener; }

		/// <summary>A finger going down and up on the view, told to its touch listener (stand-in: before a tap on a row or a spinner).</summary>
		internal void Touched()
		{
			touchListener?.OnTouch(this, new MotionEvent(MotionEventActions.Down, 0, 0));
			touchListener?.OnTouch(this, new MotionEvent(MotionEventActions.Up, 0, 0));
		}

		public interface IOnTouchListener : Java.Lang.IJavaObject
		{
			bool OnTouch(View v, MotionEvent e);
		}
	}

	/// <summary>Animates nothing: each property gets its end value at once.</summary>
	public class ViewPropertyAnimator : Java.Lang.Object
	{
		readonly View view;

		internal ViewPropertyAnimator(View view) { this.view = view; }

		public ViewPropertyAnimator Alpha(float value) { view.Alpha = value; return this; }
		public ViewPropertyAnimator TranslationX(float value) { view.TranslationX = value; return this; }
		public ViewPropertyAnimator TranslationY(float value) { view.TranslationY = value; return this; }
		public ViewPropertyAnimator TranslationXBy(float value) { view.TranslationX += value; return this; }
		public ViewPropertyAnimator SetDuration(long duration) { return this; }
		public ViewPropertyAnimator SetStartDelay(long delay) { return this; }
		public void Start() { }
		public void Cancel() { }
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
		Move = 2,
		Cancel = 3
	}

	public class MotionEvent : Java.Lang.Object
	{
		internal MotionEvent(MotionEventActions action, float x, float y)
		{
			Action = action;
			RawX = x;
			RawY = y;
		}

		public MotionEventActions Action { get; }
		public float RawX { get; }
		public float RawY { get; }
		public float GetX() => RawX;
		public float GetY() => RawY;
	}

	public class GestureDetector : Java.Lang.Object
	{
		readonly IOnGestureListener listener;

		public GestureDetector(Context context, IOnGestureListener listener) { this.listener = listener; }

		/// <summary>A finger lifted (with no other finger gesture possible here) is a confirmed single tap.</summary>
		public bool OnTouchEvent(MotionEvent e) =>
			e.Action == MotionEventActions.Up && listener is SimpleOnGestureListener simple && simple.OnSingleTapConfirmed(e);

		public interface IOnGestureListener : Java.Lang.IJavaObject
		{
		}

		public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
		{
			public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;
		}
	}

	/// <summary>The screen of a plain 1080x1920 phone.</summary>
	public class Display : Java.Lang.Object
	{
		public void GetMetrics(Android.Util.DisplayMetrics outMetrics)
		{
			var m = Android.Content.Res.Resources.System.DisplayMetrics;
			outMetrics.WidthPixels = m.WidthPixels;
			outMetrics.HeightPixels = m.HeightPixels;
			outMetrics.Density = m.Density;
			outMetrics.DensityDpi = m.DensityDpi;
			outMetrics.ScaledDensity = m.ScaledDensity;
		}

		public void GetRealSize(Point outSize)
		{
			var m = Android.Content.Res.Resources.System.DisplayMetrics;
			outSize.X = m.WidthPixels;
			outSize.Y = m.HeightPixels;
		}
	}

	public interface IWindowManager : Java.Lang.IJavaObject
	{
		Display DefaultDisplay { get; }
	}

	class WindowManager : Java.Lang.Object, IWindowManager
	{
		public static readonly WindowManager Instance = new WindowManager();
		public Display DefaultDisplay { get; } = new Display();
	}
}
