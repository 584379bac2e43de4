// A stand-in for the Android host: colours, geometry, bitmaps and drawables are values; canvases, paints
// and typefaces draw nothing.
using System;
using System.Globalization;
using System.IO;
using Android.StandIn;

namespace Android.Graphics
{
	public class Bitmap : Java.Lang.Object
	{
		public int Width { get; set; }
		public int Height { get; set; }

		/// <summary>What the bitmap shows, in words (e.g. the content of an encoded barcode).</summary>
		public string Content { get; set; }

		public override string ToString() => Content ?? "bitmap " + Width + "x" + Height;

		public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap { Width = width, Height = height };

		public enum Config
		{
			Argb8888 = 5
		}
	}

	public static class BitmapFactory
	{
		public static Bitmap DecodeStream(Stream stream)
		{
			var bytes = new MemoryStream();
			stream.CopyTo(bytes);
			return DecodeByteArray(bytes.ToArray(), 0, (int)bytes.Length);
		}

		/// <summary>
		/// The bytes are never decoded: any non-empty data gives a 0x0 bitmap, unlike Android,
		/// which reads the size from the image and returns null for data it cannot decode.
		/// </summary>
		public static Bitmap DecodeByteArray(byte[] data, int offset, int length) =>
			length <= 0 ? null : new Bitmap { Content = "image of " + length + " bytes" };

		public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id)
		{
			var name = ResourceTable.Name("Drawable", id);
			return name == null ? null : new Bitmap { Content = name };
		}
	}

	public struct Color
	{
		readonly int argb;

		public Color(int argb) { this.argb = argb; }

		public Color(int r, int g, int b) : this(r, g, b, 255) { }

		public Color(int r, int g, int b, int a) { argb = (a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff); }

		public static implicit operator int(Color color) => color.argb;

		public static Color Transparent => new Color(0);
		public static Color Black => new Color(0, 0, 0);
		public static Color White => new Color(255, 255, 255);
		public static Color Red => new Color(255, 0, 0);
		public static Color AntiqueWhite => new Color(250, 235, 215);

		/// <summary>"#rrggbb" or "#aarrggbb".</summary>
		public static Color ParseColor(string colorString)
		{
			var hex = colorString.TrimStart('#');
			uint value = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			// Only hex forms are read here, so a colour name such as "red" throws FormatException;
			// Android also accepts a set of colour names.
			return new Color(unchecked((int)(hex.Length == 6 ? value | 0xff000000 : value)));
		}

		/// <summary>Hue (0-360), saturation and value (0-1) to an opaque colour.</summary>
		public static Color HSVToColor(float[] hsv)
		{
			float h = ((hsv[0] % 360) + 360) % 360 / 60f, s = hsv[1], v = hsv[2];
			float c = v * s, x = c * (1 - Math.Abs(h % 2 - 1)), m = v - c;
			float r = 0, g = 0, b = 0;
			switch ((int)h)
			{
				case 0: r = c; g = x; break;
				case 1: r = x; g = c; break;
				case 2: g = c; b = x; break;
				case 3: g = x; b = c; break;
				case 4: r = x; b = c; break;
				default: r = c; b = x; break;
			}
			return new Color((int)Math.Round((r + m) * 255), (int)Math.Round((g + m) * 255), (int)Math.Round((b + m) * 255));
		}

		public override string ToString() => "#" + argb.ToString("x8");
	}

	public class Point : Java.Lang.Object
	{
		public Point() { }
		public Point(int x, int y) { X = x; Y = y; }
		public int X { get; set; }
		public int Y { get; set; }
	}

	public class Rect : Java.Lang.Object
	{
		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
		public int Width() => Right - Left;
		public int Height() => Bottom - Top;
	}

	public class RectF : Java.Lang.Object
	{
		public RectF(float left, float top, float right, float bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public float Left { get; set; }
		public float Top { get; set; }
		public float Right { get; set; }
		public float Bottom { get; set; }
		public float Width() => Right - Left;
		public float Height() => Bottom - Top;
		public bool Contains(float x, float y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;
	}

	public class Paint : Java.Lang.Object
	{
		public Color Color { get; set; }
		public float TextSize { get; set; } = 12f;
		public Align TextAlign { get; set; }

		/// <summary>Plain text metrics: each character is half the text size wide, a line is the text size high.</summary>
		public void GetTextBounds(string text, int start, int end, Rect bounds)
		{
			bounds.Left = 0;
			bounds.Top = -(int)TextSize;
			bounds.Right = (int)((end - start) * TextSize / 2);
			bounds.Bottom = 0;
		}

		public enum Align
		{
			Left = 0,
			Center = 1,
			Right = 2
		}
	}

	public class Canvas : Java.Lang.Object
	{
		public Canvas(Bitmap bitmap)
		{
			Width = bitmap.Width;
			Height = bitmap.Height;
		}

		public int Width { get; }
		public int Height { get; }

		public void DrawRect(RectF rect, Paint paint) { }
		public void DrawText(string text, float x, float y, Paint paint) { }
		public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) { }
	}

	public static class PorterDuff
	{
		public enum Mode
		{
			SrcAtop = 9
		}
	}

	public class Typeface : Java.Lang.Object
	{
		Typeface(string name) { Name = name; }

		public string Name { get; }

		/// <summary>
		/// The asset is never opened, so a missing font file still gives a typeface here, whereas
		/// Android throws.
		/// </summary>
		public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface(path);
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		/// <summary>The drawable resource it was made from, or 0.</summary>
		public int ResourceId { get; internal set; }

		/// <summary>
		/// Every drawable reports -1 (no intrinsic size) in this stub, while Android gives the real
		/// size for drawables such as bitmaps.
		/// </summary>
		public int IntrinsicWidth => -1;
		public int IntrinsicHeight => -1;

		public void SetBounds(int left, int top, int right, int bottom) { }
		public void Draw(Canvas canvas) { }
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable(Color color) { Color = color; }
		public Color Color { get; }
	}

	public class ShapeDrawable : Drawable
	{
		public ShapeDrawable(Shapes.Shape shape) { }
		public Paint Paint { get; } = new Paint();
	}

	public enum ClipDrawableOrientation
	{
		Horizontal = 1,
		Vertical = 2
	}

	public class ClipDrawable : Drawable
	{
		public ClipDrawable(Drawable drawable, Android.Views.GravityFlags gravity, ClipDrawableOrientation orientation) { }
	}
}

namespace Android.Graphics.Drawables.Shapes
{
	public abstract class Shape : Java.Lang.Object
	{
	}

	public class RectShape : Shape
	{
	}
}
