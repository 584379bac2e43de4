// A stand-in for the Android host: bitmaps and drawables are values that draw nothing.
namespace Android.Graphics
{
	public class Bitmap : Java.Lang.Object
	{
		public int Width { get; set; }
		public int Height { get; set; }

		/// <summary>What the bitmap shows, in words (e.g. the content of an encoded barcode).</summary>
		public string Content { get; set; }

		public override string ToString() => Content ?? "bitmap " + Width + "x" + Height;
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
	}
}
