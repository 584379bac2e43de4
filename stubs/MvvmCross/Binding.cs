// Replaces MvvmCross v3 data binding (Cirrious.MvvmCross.Binding.*): fluent bindings, `local:MvxBind` layout attributes, MvxListView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using Android.Content;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.Exceptions;
using Cirrious.MvvmCross.Binding.Binders;
using Cirrious.MvvmCross.Binding.BindingContext;
using Cirrious.MvvmCross.Binding.Droid.Views;
using Cirrious.MvvmCross.Binding.ExtensionMethods;
using Cirrious.MvvmCross.Localization;

namespace Cirrious.MvvmCross.Binding.ExtensionMethods
{
	public static class MvxBindingExtensions
	{
		/// <summary>A value made fit for a member of this type: ToString for strings, "is it set" for bools, else converted.</summary>
		public static object MakeSafeValue(this Type type, object value)
		{
			if (value == null)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value))
				return value;
			if (type == typeof(string))
				return value.ToString();
			var t = Nullable.GetUnderlyingType(type) ?? type;
			if (t == typeof(bool))
				return value.ConvertToBoolean();
			return Convert.ChangeType(value, t, CultureInfo.CurrentCulture);
		}

		/// <summary>False for null, false, "", and a value type's default (0); true for anything else.</summary>
		public static bool ConvertToBoolean(this object value)
		{
			if (value is bool b)
				return b;
			if (value is string s)
				return s.Length > 0;
			return value != null && (!value.GetType().IsValueType || !value.Equals(Activator.CreateInstance(value.GetType())));
		}

		/// <summary>The public instance property or field of this name, the most derived first.</summary>
		internal static MemberInfo FindMember(this Type type, string name)
		{
			for (; type != null; type = type.BaseType)
			{
				var member = type.GetMember(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m is PropertyInfo || m is FieldInfo);
				if (member != null)
					return member;
			}
			return null;
		}

		internal static Type MemberType(this MemberInfo member) => member is PropertyInfo p ? p.PropertyType : ((FieldInfo)member).FieldType;

		internal static object Get(this MemberInfo member, object o) => member is PropertyInfo p ? p.GetValue(o) : ((FieldInfo)member).GetValue(o);

		internal static void Set(this MemberInfo member, object o, object value)
		{
			if (member is PropertyInfo p)
				p.SetValue(o, value);
			else
				((FieldInfo)member).SetValue(o, value);
		}
	}
}

namespace Cirrious.MvvmCross.Binding.Binders
{
	/// <summary>
	/// One binding: sets a target's property or field from a source path (from the context's data context) now and on every
	/// PropertyChanged along the path; an event as target (Click) runs the bound command. Two way (the target's
	/// `XChanged`/`CheckedChange` event writes the source) for EditText Text and CompoundButton Checked, or Mode=TwoWay.
	/// </summary>
	public class MvxBinding
	{
		readonly MvxBindingContext context;
		readonly object target;
		readonly string targetName, path;
		readonly IMvxValueConverter converter;
		readonly object converterParameter;
		readonly bool twoWay;
		readonly MemberInfo targetMember;
		readonly List<Action> pathUnsubscribes = new List<Action>();
		Action targetUnsubscribe;
		object value;
		bool updating;

		public MvxBinding(MvxBindingContext context, object target, string targetName, string path, IMvxValueConverter converter = null, object converterParameter = null, bool? twoWay = null)
		{
			this.context = context;
			this.target = target;
			this.targetName = targetName;
			this.path = path ?? "";
			this.converter = converter;
			this.converterParameter = converterParameter;
			targetMember = target.GetType().FindMember(targetName ?? "");
			this.twoWay = twoWay ?? (targetName == "Text" && target is EditText || targetName == "Checked" && target is CompoundButton);
		}

		internal void Apply()
		{
			if (targetMember == null)
				Hook(target.GetType().GetEvent(targetName ?? ""), nameof(Fire));
			else if (twoWay)
				Hook(target.GetType().GetEvent(targetName == "Checked" ? "CheckedChange" : targetName + "Changed"), nameof(Back));
			Refresh();
		}

		void Hook(EventInfo e, string handlerName)
		{
			if (e == null)
			{
				Mvx.Warning("binding: {0} has no property or event {1}", target.GetType().Name, targetName);
				return;
			}
			var handler = Delegate.CreateDelegate(e.EventHandlerType, this, typeof(MvxBinding).GetMethod(handlerName, BindingFlags.NonPublic | BindingFlags.Instance));
			e.AddEventHandler(target, handler);
			targetUnsubscribe = () => e.RemoveEventHandler(target, handler);
		}

		/// <summary>Walks the path again (listening to each object on it) and sets the target.</summary>
		internal void Refresh()
		{
			Unsubscribe();
			object v = context.DataContext;
			if (path.StartsWith("'"))
				v = path.Trim('\'');
			else
				foreach (var name in Names)
				{
					if (v == null)
						break;
					if (v is INotifyPropertyChanged source)
					{
						PropertyChangedEventHandler handler = (s, e) =>
						{
							if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
								Refresh();
						};
						source.PropertyChanged += handler;
						pathUnsubscribes.Add(() => source.PropertyChanged -= handler);
					}
					var member = v.GetType().FindMember(name);
					if (member == null)
					{
						Mvx.Warning("binding: {0} has no property {1} (path '{2}')", v.GetType().Name, name, path);
						return;
					}
					v = member.Get(v);
				}
			if (converter != null)
				v = converter.Convert(v, targetMember?.MemberType() ?? typeof(object), converterParameter, CultureInfo.CurrentUICulture);
			value = v;
			if (targetMember == null)
				return;
			updating = true;
			try
			{
				targetMember.Set(target, targetMember.MemberType().MakeSafeValue(v));
			}
			catch (Exception e)
			{
				Mvx.Error("binding: setting {0}.{1} from '{2}' failed: {3}", target.GetType().Name, targetName, path, e);
			}
			finally
			{
				updating = false;
			}
		}

		string[] Names => path.Split('.', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

		void Fire(object sender, EventArgs e)
		{
			if (value is ICommand command && command.CanExecute(null))
				command.Execute(null);
		}

		void Back(object sender, EventArgs e)
		{
			var names = Names;
			if (updating || names.Length == 0)
				return;
			object o = context.DataContext;
			foreach (var name in names.Take(names.Length - 1))
				o = o?.GetType().FindMember(name)?.Get(o);
			var member = o?.GetType().FindMember(names.Last());
			member?.Set(o, member.MemberType().MakeSafeValue(targetMember.Get(target)));
		}

		void Unsubscribe()
		{
			foreach (var unsubscribe in pathUnsubscribes)
				unsubscribe();
			pathUnsubscribes.Clear();
		}

		internal void Clear()
		{
			Unsubscribe();
			targetUnsubscribe?.Invoke();
		}
	}

	/// <summary>Reads `local:MvxBind` text: "Target Path[, Converter=Name][, ConverterParameter=Value][, CommandParameter=Value][, Mode=TwoWay]; ...".</summary>
	public static class MvxBindingDescriptionParser
	{
		public static IEnumerable<MvxBinding> Parse(string text, MvxBindingContext context, object target)
		{
			foreach (var description in text.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				var parts = description.Split(',', StringSplitOptions.TrimEntries);
				var binding = parts[0].Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
				var options = parts.Skip(1).Select(p => p.Split('=', 2, StringSplitOptions.TrimEntries))
					.ToDictionary(p => p[0], p => p.Length > 1 ? p[1].Trim('\'') : null);
				options.TryGetValue("Converter", out var converter);
				options.TryGetValue("ConverterParameter", out var parameter);
				if (options.TryGetValue("CommandParameter", out var commandParameter))
					(converter, parameter) = ("CommandParameter", commandParameter);
				options.TryGetValue("Mode", out var mode);
				// Mode is read only as TwoWay or not, so OneTime and OneWayToSource bind here as
				// OneWay does, following every source change into the target. In MvvmCross,
				// OneTime sets the target once and OneWayToSource only writes the source. Other
				// options, such as FallbackValue, are parsed into the dictionary but never used.
				yield return new MvxBinding(context, target, binding[0], binding.Length > 1 ? binding[1] : "",
					converter == null ? null : MvxValueConverterRegistry.Find(converter), parameter, mode == null ? (bool?)null : mode == "TwoWay");
			}
		}
	}
}

namespace Cirrious.MvvmCross.Localization
{
	/// <summary>`CommandParameter=X` (as `Converter=CommandParameter, ConverterParameter=X`): the bound command, run with X.</summary>
	public class CommandParameterValueConverter : IMvxValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
			value is ICommand command ? new WithParameter(command, parameter) : value;

		class WithParameter : ICommand
		{
			readonly ICommand command;
			readonly object parameter;
			public WithParameter(ICommand command, object parameter) { this.command = command; this.parameter = parameter; }
			public event EventHandler CanExecuteChanged { add { command.CanExecuteChanged += value; } remove { command.CanExecuteChanged -= value; } }
			public bool CanExecute(object ignored) => command.CanExecute(parameter);
			public void Execute(object ignored) => command.Execute(parameter);
		}
	}

	/// <summary>The value converters bindings name: IMvxValueConverter classes by class name less "ValueConverter" (or "Converter").</summary>
	public static class MvxValueConverterRegistry
	{
		static readonly Dictionary<string, IMvxValueConverter> converters = new Dictionary<string, IMvxValueConverter>();

		public static IMvxValueConverter Find(string name)
		{
			lock (converters)
			{
				if (!converters.TryGetValue(name, out var converter))
					converters[name] = converter = (IMvxValueConverter)Activator.CreateInstance(
						Mvx.Types.FirstOrDefault(t => !t.IsAbstract && typeof(IMvxValueConverter).IsAssignableFrom(t)
							&& (t.Name == name + "ValueConverter" || t.Name == name + "Converter"))
						?? throw new MvxException("No value converter named " + name));
				return converter;
			}
		}
	}
}

namespace Cirrious.MvvmCross.Binding.BindingContext
{
	public interface IMvxBindingContextOwner
	{
		MvxBindingContext BindingContext { get; }
	}

	/// <summary>A view's data context (its view model) and the bindings made against it.</summary>
	public class MvxBindingContext
	{
		readonly List<MvxBinding> bindings = new List<MvxBinding>();
		object dataContext;

		public object DataContext
		{
			get { return dataContext; }
			set
			{
				dataContext = value;
				foreach (var binding in bindings.ToList())
					binding.Refresh();
			}
		}

		public void Add(MvxBinding binding)
		{
			bindings.Add(binding);
			binding.Apply();
		}

		public void ClearAllBindings()
		{
			foreach (var binding in bindings)
				binding.Clear();
			bindings.Clear();
		}
	}

	public class MvxFluentBindingDescription<TTarget>
	{
		readonly MvxBindingContext context;
		readonly object target;
		string targetName, path;
		bool applied;

		public MvxFluentBindingDescription(IMvxBindingContextOwner owner, object target)
		{
			context = owner.BindingContext;
			this.target = target;
		}

		public MvxFluentBindingDescription<TTarget> For(Expression<Func<TTarget, object>> targetProperty)
		{
			targetName = PathOf(targetProperty);
			return this;
		}

		public MvxFluentBindingDescription<TTarget> To(string sourcePath)
		{
			path = sourcePath;
			return this;
		}

		public MvxFluentBindingDescription<TTarget> To<TSource>(Expression<Func<TSource, object>> sourcePath)
		{
			path = PathOf(sourcePath);
			return this;
		}

		public void Apply()
		{
			if (applied)
				return;
			applied = true;
			// If For was never called, targetName stays null, so the binding finds neither a
			// member nor an event and only logs a warning. MvvmCross instead binds the view's
			// default property when For is left out, such as a TextView's Text.
			context.Add(new MvxBinding(context, target, targetName, path));
		}

		static string PathOf(LambdaExpression lambda)
		{
			var names = new List<string>();
			for (var e = lambda.Body is UnaryExpression u ? u.Operand : lambda.Body; e is MemberExpression m; e = m.Expression)
				names.Insert(0, m.Member.Name);
			return string.Join(".", names);
		}
	}

	public class MvxFluentBindingDescription<TTarget, TSource> : MvxFluentBindingDescription<TTarget>
	{
		public MvxFluentBindingDescription(IMvxBindingContextOwner owner, object target) : base(owner, target) { }

		public new MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty)
		{
			base.For(targetProperty);
			return this;
		}

		public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourcePath)
		{
			To<TSource>(sourcePath);
			return this;
		}
	}

	public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource>
	{
		readonly IMvxBindingContextOwner owner;
		readonly List<Action> applies = new List<Action>();

		public MvxFluentBindingDescriptionSet(IMvxBindingContextOwner owner)
		{
			this.owner = owner;
		}

		public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget)
		{
			var description = new MvxFluentBindingDescription<TChildTarget, TSource>(owner, childTarget);
			applies.Add(description.Apply);
			return description;
		}

		public void Apply()
		{
			foreach (var apply in applies)
				apply();
		}
	}

	public static class MvxBindingContextOwnerExtensions
	{
		public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this IMvxBindingContextOwner owner)
		{
			return new MvxFluentBindingDescriptionSet<TTarget, TSource>(owner);
		}

		public static MvxFluentBindingDescription<TTarget> CreateBinding<TTarget>(this TTarget owner) where TTarget : IMvxBindingContextOwner
		{
			return new MvxFluentBindingDescription<TTarget>(owner, owner);
		}

		public static MvxFluentBindingDescription<TTarget> CreateBinding<TTarget>(this IMvxBindingContextOwner owner, TTarget target)
		{
			return new MvxFluentBindingDescription<TTarget>(owner, target);
		}

		/// <summary>The target first and the owner whose view model it binds to second (as the app's adapters call it).</summary>
		public static MvxFluentBindingDescription<TTarget> CreateBinding<TTarget, TOwner>(this TTarget target, TOwner owner) where TOwner : IMvxBindingContextOwner
		{
			return new MvxFluentBindingDescription<TTarget>(owner, target);
		}
	}
}

namespace Cirrious.MvvmCross.Binding.Droid.BindingContext
{
	public class MvxAndroidBindingContext : MvxBindingContext
	{
		readonly Context context;

		public MvxAndroidBindingContext(Context context)
		{
			this.context = context;
		}

		public View BindingInflate(int resourceId, ViewGroup viewGroup)
		{
			var view = LayoutInflater.From(context).Inflate(resourceId, viewGroup, false);
			MvxViewBinder.Bind(view, this);
			return view;
		}
	}
}

namespace Cirrious.MvvmCross.Binding.Droid.Views
{
	public static class MvxViewBinder
	{
		/// <summary>Binds each view under <paramref name="root"/> (a closed drawer's too) that has a `local:MvxBind` attribute.</summary>
		public static void Bind(View root, MvxBindingContext context)
		{
			foreach (var view in All(root).ToList())
			{
				var text = view.Attributes?.GetAttributeValue(null, "MvxBind");
				if (text != null)
					foreach (var binding in MvxBindingDescriptionParser.Parse(text, context, view))
						context.Add(binding);
			}
		}

		static IEnumerable<View> All(View view) => new[] { view }.Concat(view is ViewGroup g
			? Enumerable.Range(0, g.ChildCount).SelectMany(i => All(g.GetChildAt(i))) : Enumerable.Empty<View>());
	}

	/// <summary>A list whose rows are its `local:MvxItemTemplate` layout bound to each item of ItemsSource; a tap on a row is a tap on it.</summary>
	public class MvxListView : ListView
	{
		readonly int template;

		public MvxListView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
		{
			var name = attrs?.GetAttributeValue(null, "MvxItemTemplate");
			template = name == null ? 0 : Android.StandIn.ResourceTable.Value("Layout", name.Substring(name.IndexOf('/') + 1));
			// A tap on a row runs the row view's own click, so only a Click binding inside the
			// item template reacts. MvvmCross's MvxListView has an ItemClick command property that
			// it runs with the tapped item instead.
			ItemClick += (s, e) => e.View.PerformClick();
		}

		public System.Collections.IEnumerable ItemsSource
		{
			get { return (Adapter as Rows)?.Items; }
			// The items are copied into a new list when assigned, so later changes to an
			// observable collection never reach the rows until ItemsSource is set again.
			// MvvmCross's adapter listens to INotifyCollectionChanged and updates the list.
			set { Adapter = new Rows(Context, template, value?.Cast<object>().ToList() ?? new List<object>()); }
		}

		class Rows : BaseAdapter
		{
			readonly Context context;
			readonly int template;
			public readonly List<object> Items;

			public Rows(Context context, int template, List<object> items) { this.context = context; this.template = template; Items = items; }

			public override int Count => Items.Count;
			/// <summary>
			/// Because this returns null for every row, AdapterView's GetItemAtPosition also gives
			/// null, whereas MvvmCross's adapter hands back the item itself.
			/// </summary>
			public override Java.Lang.Object GetItem(int position) => null;
			public override long GetItemId(int position) => position;
			/// <summary>
			/// Every call ignores convertView, inflates a new row and makes a new binding context
			/// whose bindings are never cleared. MvvmCross's adapter reuses convertView and sets
			/// the new item as its data context.
			/// </summary>
			public override View GetView(int position, View convertView, ViewGroup parent) =>
				new Droid.BindingContext.MvxAndroidBindingContext(context) { DataContext = Items[position] }.BindingInflate(template, parent);
		}
	}
}
