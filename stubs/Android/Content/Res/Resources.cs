// A stand-in for the Android host: `Resources` answers strings from the app's embedded `values*/strings.xml`
// in the language of the current configuration; display metrics are those of a plain 1080x1920 phone.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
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

		/// <summary>The string formatted as Java does (%s, %d, %1$s ...) with the arguments given.</summary>
		public string GetString(int id, params Java.Lang.Object[] formatArgs)
		{
			var text = GetString(id);
			if (formatArgs == null || formatArgs.Length == 0)
				return text;
			int next = 0;
			return Regex.Replace(text, @"%(?:(\d+)\$)?([sdf%])", m =>
			{
				if (m.Groups[2].Value == "%")
					return "%";
				int i = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
				return i < formatArgs.Length ? Convert.ToString(formatArgs[i]?.Value, CultureInfo.InvariantCulture) : m.Value;
			});
		}

		/// <summary>Colours are plain: every colour resource is opaque black.</summary>
		public Android.Graphics.Color GetColor(int id) => Android.Graphics.Color.Black;

		/// <summary>Dimensions are plain: every dimension resource is 16 pixels.</summary>
		public float GetDimension(int id) => 16f;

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

		public class Theme : Java.Lang.Object
		{
			internal static readonly Theme Instance = new Theme();
		}

		public class NotFoundException : Java.Lang.Exception
		{
			public NotFoundException(string message) : base(message) { }
		}
	}

	/// <summary>The app's assets: the files embedded in the app as `assets/&lt;name&gt;`.</summary>
	public class AssetManager : Java.Lang.Object
	{
		internal static readonly AssetManager Instance = new AssetManager();

		public Stream Open(string fileName) =>
			ResourceTable.Open("assets/" + fileName) ?? throw new Java.IO.FileNotFoundException(fileName);

		public string[] List(string path)
		{
			var prefix = "assets/" + (string.IsNullOrEmpty(path) ? "" : path.TrimEnd('/') + "/");
			var names = Host.AppAssembly?.GetManifestResourceNames() ?? new string[0];
			return names.Where(n => n.StartsWith(prefix)).Select(n => n.Substring(prefix.Length).Split('/')[0]).Distinct().ToArray();
		}
	}

	/// <summary>Styled attribute values: the layout's own attributes when written as plain numbers, else the default.</summary>
	public class TypedArray : Java.Lang.Object
	{
		readonly Android.Util.IAttributeSet set;
		readonly int[] attrs;

		internal TypedArray(Android.Util.IAttributeSet set, int[] attrs)
		{
			this.set = set;
			this.attrs = attrs;
		}

		public int GetDimensionPixelSize(int index, int defValue)
		{
			var name = ResourceTable.Name("Attribute", attrs[index]);
			var value = name == null ? null : set?.GetAttributeValue(null, char.ToLowerInvariant(name[0]) + name.Substring(1));
			var digits = value == null ? "" : new string(value.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray());
			return float.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? (int)v : defValue;
		}

		public void Recycle() { }
	}
}
