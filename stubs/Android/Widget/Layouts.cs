// A stand-in for the Android host: the layout containers (they hold children and lay nothing out) and
// image views (they keep the resource, bitmap or drawable they show).
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context) { }
		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context) { }
		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr) { }
		protected LinearLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Orientation Orientation { get; set; }

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
			public float Weight { get; set; }
			public GravityFlags Gravity { get; set; }
		}
	}

	public enum Orientation
	{
		Horizontal = 0,
		Vertical = 1
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context) { }
		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
			/// <summary>
			/// Both AddRule overloads record nothing in this stub; on Android they store the rule
			/// that places the child relative to its parent or a sibling.
			/// </summary>
			public void AddRule(LayoutRules verb) { }
			public void AddRule(LayoutRules verb, int subject) { }
		}
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context) { }
		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		/// <summary>The drawable resource id shown, or 0.</summary>
		public int ImageResource { get; private set; }

		public Android.Graphics.Bitmap ImageBitmap { get; private set; }

		public Android.Graphics.Drawables.Drawable Drawable { get; private set; }

		/// <summary>The URL an image loader was asked to show here (stand-in: nothing is downloaded).</summary>
		public string ImageUrl { get; set; }

		/// <summary>
		/// Drawable stays null here after an image resource or a bitmap is set, unlike Android,
		/// where either one becomes the view's drawable.
		/// </summary>
		public void SetImageResource(int resId) { ImageResource = resId; ImageBitmap = null; Drawable = null; }

		public void SetImageBitmap(Android.Graphics.Bitmap bitmap) { ImageBitmap = bitmap; ImageResource = 0; Drawable = null; }

		public virtual void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) { Drawable = drawable; ImageResource = 0; ImageBitmap = null; }

		/// <summary>
		/// The color filter is ignored here; on Android it tints the image that is shown.
		/// </summary>
		public void SetColorFilter(Android.Graphics.Color color, Android.Graphics.PorterDuff.Mode mode) { }

		internal override string DescribedText()
		{
			if (ImageBitmap != null)
				return "(image " + ImageBitmap + ")";
			if (ImageUrl != null)
				return "(image " + ImageUrl + ")";
			return null;
		}
	}

	public class ImageButton : ImageView
	{
		public ImageButton(Context context) : base(context) { Clickable = true; }
		public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
	}
}
