// A stand-in for the Android host: the layout inflater. It reads the app's embedded `layout/<name>.axml`
// and creates a view for each element: Android widget names map to the stand-in's types, a full class
// name creates that class (the app's own views included) through its (Context, IAttributeSet)
// constructor. It sets `android:id`, `android:text`, `android:hint`, `android:visibility`,
// `android:enabled` and `android:checked`, follows `<include>` and `<merge>`, and keeps every attribute
// in the view's attribute set.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.StandIn;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
	public class LayoutInflater : Java.Lang.Object
	{
		static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
		static readonly ConcurrentDictionary<string, Type> types = new ConcurrentDictionary<string, Type>();
		static readonly string[] widgetNamespaces = { "Android.Widget", "Android.Views", "Android.Webkit" };

		LayoutInflater(Context context) { Context = context; }

		public Context Context { get; }

		public static LayoutInflater From(Context context) => new LayoutInflater(context ?? Android.App.Application.Context);

		public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var element = ResourceTable.Layout(resource).Root;
			if (element.Name.LocalName == "merge")
			{
				// This throws InvalidOperationException; Android throws InflateException for the
				// same case.
				if (root == null || !attachToRoot)
					throw new InvalidOperationException("<merge /> can be used only with a root and attachToRoot=true");
				InflateChildren(element, root);
				return root;
			}
			var view = Create(element);
			// The size is always wrap_content for both width and height; Android builds these
			// parameters from the root and the element's layout_width and layout_height.
			if (root != null)
				view.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			if (root != null && attachToRoot)
			{
				root.AddView(view);
				return root;
			}
			return view;
		}

		View Create(XElement element)
		{
			if (element.Name.LocalName == "include")
			{
				var layout = (string)element.Attribute("layout");
				// Only the include's id and visibility carry over; Android also applies its
				// layout_ attributes.
				var included = Inflate(ResourceTable.Value("Layout", Reference(layout)), null, false);
				var id = (string)element.Attribute(AndroidNs + "id");
				if (id != null)
					included.Id = IdValue(id);
				var visibility = (string)element.Attribute(AndroidNs + "visibility");
				if (visibility != null)
					included.Visibility = Visibility(visibility);
				return included;
			}
			var attrs = new AttributeSet(element.Attributes().Where(a => !a.IsNamespaceDeclaration)
				.Select(a => new KeyValuePair<string, string>(Prefixed(element, a), a.Value)));
			var type = ViewType(element);
			var view = Construct(type, attrs);
			view.Attributes = attrs;
			Apply(view, element);
			if (view is ViewGroup group)
				InflateChildren(element, group);
			view.FinishInflate();
			return view;
		}

		void InflateChildren(XElement element, ViewGroup parent)
		{
			foreach (var child in element.Elements())
			{
				// Skipped here; on Android this element makes its parent request focus.
				if (child.Name.LocalName == "requestFocus")
					continue;
				// Children also get wrap_content in both directions instead of their layout_width
				// and layout_height.
				parent.AddView(Create(child), new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
			}
		}

		View Construct(Type type, IAttributeSet attrs)
		{
			var withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
			if (withAttrs != null)
				return (View)Invoke(withAttrs, Context, attrs);
			var plain = type.GetConstructor(new[] { typeof(Context) });
			if (plain != null)
				return (View)Invoke(plain, Context);
			throw new InvalidOperationException(type.FullName + " has no (Context[, IAttributeSet]) constructor");
		}

		static object Invoke(ConstructorInfo constructor, params object[] args)
		{
			try
			{
				return constructor.Invoke(args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>
		/// Only these attributes take effect; Android applies the rest too, such as text colour or
		/// padding.
		/// </summary>
		void Apply(View view, XElement element)
		{
			foreach (var a in element.Attributes().Where(a => a.Name.Namespace == AndroidNs))
			{
				switch (a.Name.LocalName)
				{
					case "id":
						view.Id = IdValue(a.Value);
						break;
					case "visibility":
						view.Visibility = Visibility(a.Value);
						break;
					case "enabled":
						view.Enabled = a.Value != "false";
						break;
					case "clickable":
						view.Clickable = a.Value == "true";
						break;
					case "text":
						if (view is TextView tv)
							tv.Text = Text(a.Value);
						break;
					case "hint":
						if (view is TextView hv)
							hv.Hint = Text(a.Value);
						break;
					case "checked":
						if (view is CompoundButton cb)
							cb.Checked = a.Value == "true";
						break;
				}
			}
		}

		string Text(string value)
		{
			if (value.StartsWith("@string/"))
				return Context.Resources.GetString(ResourceTable.Value("String", value.Substring(8)));
			return value.Replace("\\n", "\n");
		}

		static int IdValue(string value)
		{
			var name = Reference(value);
			if (value.StartsWith("@android:id/"))
				return (int)typeof(Android.Resource.Id).GetField(char.ToUpperInvariant(name[0]) + name.Substring(1)).GetValue(null);
			int id = ResourceTable.Value("Id", name);
			if (id == 0)
				throw new InvalidOperationException("no Resource.Id." + name + " for " + value);
			return id;
		}

		static string Reference(string value) => value.Substring(value.IndexOf('/') + 1);

		static ViewStates Visibility(string value) =>
			value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible;

		static string Prefixed(XElement element, XAttribute a)
		{
			if (a.Name.Namespace == XNamespace.None)
				return a.Name.LocalName;
			var prefix = element.GetPrefixOfNamespace(a.Name.Namespace);
			return prefix == null ? a.Name.LocalName : prefix + ":" + a.Name.LocalName;
		}

		/// <summary>The view class an element name stands for.</summary>
		static Type ViewType(XElement element)
		{
			var name = element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName;
			// An unknown name gives a FrameLayout if the element has children, or a View if not,
			// where Android throws InflateException; whichever comes first is cached for that
			// name.
			return types.GetOrAdd(name, n =>
			{
				var found = Find(n);
				if (found != null)
					return found;
				// an outside library's view not in the stand-in: a plain container or view
				return element.HasElements ? typeof(FrameLayout) : typeof(View);
			});
		}

		static Type Find(string name)
		{
			var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToList();
			IEnumerable<Type> all = assemblies.SelectMany(SafeTypes).Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract);
			if (!name.Contains("."))
			{
				foreach (var ns in widgetNamespaces)
				{
					var t = typeof(View).Assembly.GetType(ns + "." + name);
					if (t != null)
						return t;
				}
				return all.FirstOrDefault(t => t.Name == name);
			}
			// Android loads the exact class name; here case is ignored, and failing that the
			// simple name picks the first matching type.
			var exact = all.FirstOrDefault(t => t.FullName == name || t.FullName.Equals(name, StringComparison.OrdinalIgnoreCase));
			if (exact != null)
				return exact;
			// e.g. "android.support.v7.widget.RecyclerView", "Mvx.MvxListView", "md5abc.SomeView": by simple name
			var simple = name.Substring(name.LastIndexOf('.') + 1);
			return all.FirstOrDefault(t => t.Name == simple);
		}

		static IEnumerable<Type> SafeTypes(Assembly a)
		{
			try
			{
				return a.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				return e.Types.Where(t => t != null);
			}
		}
	}
}
