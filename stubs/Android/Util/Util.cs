// A stand-in for the Android host: `Android.Util` (attribute sets of inflated views, display metrics, units,
// patterns, log).
using System.Collections.Generic;
using System.Linq;

namespace Android.Util
{
	public interface IAttributeSet : Java.Lang.IJavaObject
	{
		int AttributeCount { get; }
		string GetAttributeName(int index);
		string GetAttributeValue(int index);
		string GetAttributeValue(string namespaceUri, string name);
	}

	/// <summary>The attributes of one layout element, as written (prefix:name → value).</summary>
	public class AttributeSet : Java.Lang.Object, IAttributeSet
	{
		readonly List<KeyValuePair<string, string>> attributes;

		public AttributeSet(IEnumerable<KeyValuePair<string, string>> attributes)
		{
			this.attributes = attributes.ToList();
		}

		public int AttributeCount => attributes.Count;
		public string GetAttributeName(int index) => attributes[index].Key;
		public string GetAttributeValue(int index) => attributes[index].Value;

		/// <summary>The value of the attribute `name` (with or without its prefix), whatever its namespace.</summary>
		public string GetAttributeValue(string namespaceUri, string name)
		{
			foreach (var a in attributes)
				if (a.Key == name || a.Key.EndsWith(":" + name))
					return a.Value;
			return null;
		}
	}

	public class DisplayMetrics : Java.Lang.Object
	{
		public float Density { get; set; } = 1f;
		public float ScaledDensity { get; set; } = 1f;
		public int DensityDpi { get; set; } = 160;
		public int WidthPixels { get; set; } = 1080;
		public int HeightPixels { get; set; } = 1920;
	}

	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2
	}

	public static class Patterns
	{
		public static readonly Java.Util.Regex.Pattern EmailAddress = Java.Util.Regex.Pattern.Compile(
			"[a-zA-Z0-9\\+\\._\\%\\-\\+]{1,256}\\@[a-zA-Z0-9][a-zA-Z0-9\\-]{0,64}(\\.[a-zA-Z0-9][a-zA-Z0-9\\-]{0,25})+");
	}

	public static class Log
	{
		public static int Debug(string tag, string msg) { return 0; }
		public static int Info(string tag, string msg) { return 0; }
		public static int Warn(string tag, string msg) { return 0; }
		public static int Error(string tag, string msg) { System.Console.Error.WriteLine(tag + ": " + msg); return 0; }
	}
}
