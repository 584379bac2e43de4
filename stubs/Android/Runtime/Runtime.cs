// A stand-in for the Android host: Xamarin.Android's runtime glue (`Android.Runtime`).
namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2
	}

	[System.AttributeUsage(System.AttributeTargets.All)]
	public class RegisterAttribute : System.Attribute
	{
		public RegisterAttribute(string name) { }
	}

	public static class ResourceIdManager
	{
		/// <summary>
		/// This does nothing here, unlike Xamarin.Android, where it updates resource ids.
		/// </summary>
		public static void UpdateIdValues() { }
	}
}
