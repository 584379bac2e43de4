// A stand-in for the Android host: input-related types (keys, gravity, soft keyboard); the keyboard does nothing.
using System;

namespace Android.Views
{
	public class KeyEvent : Java.Lang.Object
	{
	}

	[Flags]
	public enum GravityFlags
	{
		NoGravity = 0,
		None = 0,
		CenterHorizontal = 1,
		Left = 3,
		Right = 5,
		CenterVertical = 16,
		Center = 17,
		Top = 48,
		Bottom = 80,
		Start = 8388611,
		End = 8388613
	}
}

namespace Android.Views.InputMethods
{
	public enum ImeAction
	{
		Unspecified = 0,
		None = 1,
		Go = 2,
		Search = 3,
		Send = 4,
		Next = 5,
		Done = 6
	}

	public enum ShowFlags
	{
		Implicit = 1,
		Forced = 2
	}

	public enum HideSoftInputFlags
	{
		None = 0,
		ImplicitOnly = 1
	}

	public class InputMethodManager : Java.Lang.Object
	{
		public bool ShowSoftInput(View view, ShowFlags flags) { return true; }
		public bool HideSoftInputFromWindow(IBinder windowToken, int flags) { return true; }
		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { return true; }
		public void ShowSoftInputFromInputMethod(IBinder token, int flags) { }
	}
}

namespace Android.Views
{
	public interface IBinder : Java.Lang.IJavaObject
	{
	}

	public partial class View
	{
		/// <summary>
		/// Null even while the view is shown, unlike Android, where a view attached to a window has
		/// a token.
		/// </summary>
		public IBinder WindowToken => null;
	}
}

namespace Android.Widget
{
	public enum LayoutRules
	{
		LeftOf = 0,
		RightOf = 1,
		Above = 2,
		Below = 3,
		AlignParentLeft = 9,
		AlignParentTop = 10,
		AlignParentRight = 11,
		AlignParentBottom = 12,
		CenterInParent = 13,
		CenterHorizontal = 14,
		CenterVertical = 15
	}
}
