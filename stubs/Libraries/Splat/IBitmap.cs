// Stands in for Splat.Drawing's IBitmap (not served; the served Splat packages lack it): a platform bitmap.
using System;

namespace Splat
{
	public interface IBitmap : IDisposable
	{
	}
}
