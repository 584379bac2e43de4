// A stand-in for the Android host: `Java.Util.Locale`.
namespace Java.Util
{
	public class Locale : Java.Lang.Object
	{
		public Locale(string language) { Language = language ?? ""; }

		public Locale(string language, string country) : this(language) { Country = country ?? ""; }

		public string Language { get; }

		public string Country { get; } = "";

		/// <summary>
		/// Starts as English here, not the device's locale as on Android.
		/// </summary>
		public static Locale Default { get; set; } = new Locale("en");

		public override string ToString() => Country.Length == 0 ? Language : Language + "_" + Country;
	}
}
