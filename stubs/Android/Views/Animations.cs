// A stand-in for the Android host: view animations, which animate nothing.
namespace Android.Views.Animations
{
	public enum Dimension
	{
		Absolute = 0,
		RelativeToSelf = 1,
		RelativeToParent = 2
	}

	public interface IInterpolator : Java.Lang.IJavaObject
	{
	}

	public class LinearInterpolator : Java.Lang.Object, IInterpolator
	{
	}

	public abstract class Animation : Java.Lang.Object
	{
		public long Duration { get; set; }
		public IInterpolator Interpolator { get; set; }
	}

	public class RotateAnimation : Animation
	{
		/// <summary>
		/// Every argument is ignored here; Android rotates between these two angles about the given
		/// pivot.
		/// </summary>
		public RotateAnimation(float fromDegrees, float toDegrees, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue) { }
	}
}
