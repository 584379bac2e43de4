// A stand-in for the Android host: package-manager enums the app's attributes and permission checks use.
namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Unspecified = -1,
		Landscape = 0,
		Portrait = 1
	}

	public enum LaunchMode
	{
		Multiple = 0,
		SingleTop = 1,
		SingleTask = 2,
		SingleInstance = 3
	}

	[System.Flags]
	public enum ConfigChanges
	{
		Orientation = 0x80,
		ScreenSize = 0x400,
		Locale = 0x4,
		LayoutDirection = 0x2000
	}

	public enum Permission
	{
		Denied = -1,
		Granted = 0
	}
}
