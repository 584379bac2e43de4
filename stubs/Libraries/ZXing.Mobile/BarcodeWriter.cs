// Stands in for ZXing.Net.Mobile's BarcodeWriter: the served ZXing.Net encodes the barcode, and the bitmap keeps the matrix's size and the encoded text.
using Android.Graphics;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing.Mobile
{
	public class BarcodeWriter : BarcodeWriter<Bitmap>
	{
		public BarcodeWriter() { Renderer = new BitmapRenderer(); }
	}

	public class BitmapRenderer : IBarcodeRenderer<Bitmap>
	{
		public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content) => Render(matrix, format, content, null);

		public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
		{
			return new Bitmap { Width = matrix.Width, Height = matrix.Height, Content = content };
		}
	}
}
