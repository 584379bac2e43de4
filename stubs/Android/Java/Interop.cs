// A stand-in for the Android host: `Java.Interop` (a cast between Java objects is a .NET cast).
namespace Java.Interop
{
	public static class JavaObjectExtensions
	{
		public static TResult JavaCast<TResult>(this Java.Lang.IJavaObject instance) where TResult : class, Java.Lang.IJavaObject =>
			(TResult)instance;
	}
}
