// A stand-in for the Android host: text styling kept as plain values (size, typeface, gravity; colours
// do nothing), progress and rating bars and popup windows — a popup shown is put on the
// host's screen like a dialog, so the screen shows its content and taps reach it, until dismissed.
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.StandIn;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public partial class TextView
	{
		public float TextSize { get; set; } = 14f;

		public Typeface Typeface { get; set; }

		public GravityFlags Gravity { get; set; }

		public InputTypes InputType { get; set; }

		public void SetTextColor(Color color) { }

		public void SetTextSize(ComplexUnitType unit, float size) { TextSize = size; }

		public void SetError(string error, Android.Graphics.Drawables.Drawable icon) { Error = error; }
	}

	public class ProgressBar : View
	{
		public ProgressBar(Context context) : base(context) { }
		public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public int Progress { get; set; }

		public Android.Graphics.Drawables.Drawable ProgressDrawable { get; set; }
	}

	public class RatingBar : ProgressBar
	{
		float rating;

		public RatingBar(Context context) : base(context) { }
		public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public float Rating
		{
			get { return rating; }
			set
			{
				if (rating == value)
					return;
				rating = value;
				RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, value));
			}
		}

		public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

		internal override string DescribedText() => "rating " + rating;

		/// <summary>A tap on star n (from 0) rates n+1.</summary>
		internal override void PerformRowClick(int n) { Rating = n + 1; }

		public class RatingBarChangeEventArgs : EventArgs
		{
			public RatingBarChangeEventArgs(RatingBar ratingBar, float rating)
			{
				RatingBar = ratingBar;
				Rating = rating;
			}

			public RatingBar RatingBar { get; }
			public float Rating { get; }
		}
	}

	public class PopupWindow : Java.Lang.Object
	{
		readonly Context context;
		PopupDialog shown;
		IOnDismissListener dismissListener;

		public PopupWindow() { }

		public PopupWindow(Context context) { this.context = context; }

		public View ContentView { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }

		public bool Focusable { get; set; }

		public bool Touchable { get; set; } = true;

		public bool OutsideTouchable { get; set; }

		public bool IsShowing => shown != null;

		public void SetOnDismissListener(IOnDismissListener listener) { dismissListener = listener; }

		public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y)
		{
			if (shown != null)
				return;
			shown = new PopupDialog(this, context ?? parent?.Context ?? ContentView?.Context ?? Application.Context);
			shown.SetContentView(ContentView);
			shown.Show();
		}

		public void Update() { }
		public void Update(int width, int height) { Width = width; Height = height; }

		public void Dismiss() { shown?.Dismiss(); }

		void Dismissed()
		{
			shown = null;
			dismissListener?.OnDismiss();
		}

		public interface IOnDismissListener : Java.Lang.IJavaObject
		{
			void OnDismiss();
		}

		/// <summary>How a shown popup sits on the host's screen: as a dialog holding the popup's content.</summary>
		class PopupDialog : Dialog
		{
			readonly PopupWindow popup;

			public PopupDialog(PopupWindow popup, Context context) : base(context) { this.popup = popup; }

			internal override bool Modal => false;

			public override void Dismiss()
			{
				if (!IsShowing)
					return;
				base.Dismiss();
				popup.Dismissed();
			}

			internal override void Describe(StringBuilder sb)
			{
				sb.AppendLine("(popup)");
				base.Describe(sb);
			}
		}
	}
}
