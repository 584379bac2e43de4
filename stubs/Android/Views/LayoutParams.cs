// A stand-in for the Android host: layout parameters are kept but lay nothing out.
using Android.Content;
using Android.Util;

namespace Android.Views
{
	public partial class View
	{
		public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
	}

	public partial class ViewGroup
	{
		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int FillParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			/// <summary>
			/// Reads nothing from attrs, unlike Android, which takes layout_width and layout_height
			/// from them.
			/// </summary>
			public LayoutParams(Context context, IAttributeSet attrs) : this(WrapContent, WrapContent) { }

			public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }

			public int Width { get; set; }

			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height) { }

			public MarginLayoutParams(LayoutParams source) : base(source) { }

			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int RightMargin { get; set; }
			public int BottomMargin { get; set; }

			public void SetMargins(int left, int top, int right, int bottom)
			{
				LeftMargin = left;
				TopMargin = top;
				RightMargin = right;
				BottomMargin = bottom;
			}
		}
	}
}
