// A stand-in for the Android host: `Resources` answers strings from the app's embedded `values*/strings.xml`
// in the language of the current configuration; display metrics are those of a plain 1080x1920 phone.
using System;
using Android.StandIn;

namespace Android.Content.Res
{
	public class Configuration : Java.Lang.Object
	{
		public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;

		public Android.Views.LayoutDirection LayoutDirection { get; private set; }

		public void SetLayoutDirection(Java.Util.Locale locale)
		{
			LayoutDirection = locale != null && (locale.Language == "he" || locale.Language == "ar")
				? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr;
		}

		public void SetLocale(Java.Util.Locale locale) { Locale = locale; }
	}

	public class Resources : Java.Lang.Object
	{
		internal static readonly Resources Instance = new Resources();

		public static Resources System => Instance;

		public Configuration Configuration { get; } = new Configuration();

		public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

		string Language => Configuration.Locale?.Language;

		public string GetString(int id)
		{
			var name = ResourceTable.Name("String", id) ?? throw new NotFoundException("no string resource " + id);
			return ResourceTable.String(name, Language) ?? throw new NotFoundException("string '" + name + "' has no value");
		}

		public string GetString(int id, params Java.Lang.Object[] formatArgs)
		{
			var text = GetString(id);
			return formatArgs == null || formatArgs.Length == 0 ? text : string.Format(text, Array.ConvertAll(formatArgs, a => a?.Value));
		}

		public string GetText(int id) => GetString(id);

		public int GetIdentifier(string name, string defType, string defPackage)
		{
			string kind = defType == null ? "Id" : char.ToUpperInvariant(defType[0]) + defType.Substring(1);
			return ResourceTable.Value(kind, name);
		}

		public void UpdateConfiguration(Configuration config, Android.Util.DisplayMetrics metrics)
		{
			if (config != null && config != Configuration)
				Configuration.Locale = config.Locale;
		}

		public class NotFoundException : Java.Lang.Exception
		{
			public NotFoundException(string message) : base(message) { }
		}
	}
}
