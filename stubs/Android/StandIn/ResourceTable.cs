// A stand-in for the Android host's resource tables: the app's generated `Resource` classes give names
// and ids; layouts (`layout/<name>.axml`) and strings (`values[-<lang>]/strings.xml`) are read from the
// app assembly's embedded resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.StandIn
{
	public static class ResourceTable
	{
		static Dictionary<string, Dictionary<string, int>> byName;
		static Dictionary<string, Dictionary<int, string>> byId;
		static readonly Dictionary<string, Dictionary<string, string>> strings = new Dictionary<string, Dictionary<string, string>>();
		static readonly object gate = new object();

		static void Load()
		{
			if (byName != null)
				return;
			lock (gate)
			{
				if (byName != null)
					return;
				var names = new Dictionary<string, Dictionary<string, int>>();
				var ids = new Dictionary<string, Dictionary<int, string>>();
				var types = new List<Type> { typeof(Android.Resource) };
				var app = Host.AppAssembly;
				if (app != null)
					types.AddRange(app.GetTypes().Where(t => t.Name == "Resource" && !t.IsNested));
				foreach (var resource in types)
				{
					foreach (var kind in resource.GetNestedTypes(BindingFlags.Public))
						Add(names, ids, kind.Name, kind);
					for (var b = resource.BaseType; b != null && b != typeof(object); b = b.BaseType)
						foreach (var kind in b.GetNestedTypes(BindingFlags.Public))
							Add(names, ids, kind.Name, kind);
				}
				byId = ids;
				byName = names;
			}
		}

		static void Add(Dictionary<string, Dictionary<string, int>> names, Dictionary<string, Dictionary<int, string>> ids, string kind, Type type)
		{
			if (!names.TryGetValue(kind, out var n))
				names[kind] = n = new Dictionary<string, int>();
			if (!ids.TryGetValue(kind, out var i))
				ids[kind] = i = new Dictionary<int, string>();
			foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				if (field.FieldType != typeof(int))
					continue;
				int value = (int)field.GetValue(null);
				n[field.Name] = value;
				if (!i.ContainsKey(value) || type.DeclaringType != typeof(Android.Resource))
					i[value] = field.Name;
			}
		}

		/// <summary>The value of `Resource.&lt;kind&gt;.&lt;name&gt;` (kind: Id, Layout, String, Drawable, ...), or 0.</summary>
		public static int Value(string kind, string name)
		{
			Load();
			return byName.TryGetValue(kind, out var n) && n.TryGetValue(name, out var v) ? v : 0;
		}

		/// <summary>The name of the `Resource.&lt;kind&gt;` field with this value, or null.</summary>
		public static string Name(string kind, int id)
		{
			Load();
			return byId.TryGetValue(kind, out var i) && i.TryGetValue(id, out var n) ? n : null;
		}

		public static int IdOf(string idName)
		{
			int id = Value("Id", idName);
			if (id == 0)
				throw new ArgumentException("no Resource.Id." + idName);
			return id;
		}

		public static string IdName(int id) => id == 0 || id == -1 ? null : Name("Id", id) ?? id.ToString();

		/// <summary>The AXML document of the layout with this id.</summary>
		public static XDocument Layout(int layoutId)
		{
			var name = Name("Layout", layoutId) ?? throw new ArgumentException("no layout with id " + layoutId);
			var stream = Open("layout/" + name + ".axml") ?? Open("layout/" + name.ToLowerInvariant() + ".axml");
			if (stream == null)
				throw new FileNotFoundException("layout/" + name + ".axml is not in the app");
			using (stream)
				return XDocument.Load(stream);
		}

		public static Stream Open(string logicalName)
		{
			var app = Host.AppAssembly;
			return app?.GetManifestResourceStream(logicalName);
		}

		/// <summary>The string resource with this name in the language given (falling back to `values/`), or null.</summary>
		public static string String(string name, string language)
		{
			string value = null;
			// Only the folder named by this exact language string is tried before plain values;
			// Android chooses among folders by all of the device's configuration qualifiers, such
			// as region.
			if (!string.IsNullOrEmpty(language))
				Strings("values-" + language).TryGetValue(name, out value);
			if (value == null)
				Strings("values").TryGetValue(name, out value);
			return value;
		}

		static Dictionary<string, string> Strings(string folder)
		{
			lock (gate)
			{
				if (strings.TryGetValue(folder, out var table))
					return table;
				table = new Dictionary<string, string>();
				using (var stream = Open(folder + "/strings.xml"))
				{
					if (stream != null)
						foreach (var e in XDocument.Load(stream).Root.Elements("string"))
							table[(string)e.Attribute("name")] = Unescape(e.Value);
				}
				strings[folder] = table;
				return table;
			}
		}

		static string Unescape(string value) => value.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");
	}
}
