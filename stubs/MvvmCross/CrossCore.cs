// Replaces MvvmCross v3 (Cirrious.CrossCore): the Mvx IoC container and trace, value converters, plugin bootstrap.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Android.StandIn;
using Android.Views;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.IoC;
using Cirrious.CrossCore.Platform;
using Cirrious.MvvmCross.Binding.ExtensionMethods;
using Cirrious.MvvmCross.Droid.Platform;

namespace Cirrious.CrossCore
{
	public static class Mvx
	{
		static readonly MvxSimpleIoCContainer ioc = new MvxSimpleIoCContainer();

		static Mvx()
		{
			// a fresh process: no services, no setup
			Host.ResetRequested += () =>
			{
				ioc.Clear();
				MvxAndroidSetup.Forget();
			};
		}

		public static void RegisterSingleton<TInterface>(TInterface instance)
		{
			ioc.Register(typeof(TInterface), () => instance);
		}

		/// <summary>A singleton made by <paramref name="constructor"/> on the first resolve.</summary>
		public static void RegisterSingleton<TInterface>(Func<TInterface> constructor)
		{
			var lazy = new Lazy<TInterface>(constructor);
			ioc.Register(typeof(TInterface), () => lazy.Value);
		}

		/// <summary>A new object from <paramref name="constructor"/> on every resolve.</summary>
		public static void RegisterType<TInterface>(Func<TInterface> constructor)
		{
			ioc.Register(typeof(TInterface), () => constructor());
		}

		public static T Resolve<T>()
		{
			return (T)ioc.Resolve(typeof(T));
		}

		public static void Trace(string format, params object[] args) { MvxTrace.Write("trace", format, args); }

		public static void Warning(string format, params object[] args) { MvxTrace.Write("warning", format, args); }

		public static void Error(string format, params object[] args) { MvxTrace.Write("error", format, args); }

		/// <summary>Every type of the loaded assemblies (the app's Setup, activities and converters are found among them).</summary>
		internal static IEnumerable<Type> Types => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a =>
		{
			try
			{
				return a.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				return e.Types.Where(t => t != null).ToArray();
			}
		});
	}
}

namespace Cirrious.CrossCore.IoC
{
	public class MvxSimpleIoCContainer
	{
		readonly Dictionary<Type, Func<object>> factories = new Dictionary<Type, Func<object>>();

		public void Register(Type type, Func<object> factory)
		{
			lock (factories) factories[type] = factory;
		}

		public object Resolve(Type type)
		{
			Func<object> factory;
			lock (factories)
				if (!factories.TryGetValue(type, out factory))
					throw new Exceptions.MvxException("Failed to resolve type " + type.FullName + ": nothing is registered for it");
			return factory();
		}

		public void Clear()
		{
			lock (factories) factories.Clear();
		}
	}
}

namespace Cirrious.CrossCore.Exceptions
{
	public class MvxException : Exception
	{
		public MvxException(string message) : base(message) { }
	}
}

namespace Cirrious.CrossCore.Platform
{
	public static class MvxTrace
	{
		/// <summary>Writes a line to the console's error stream (the host prints the screen on standard output).</summary>
		public static void Write(string level, string format, params object[] args)
		{
			var text = format;
			try
			{
				if (args.Length > 0)
					text = string.Format(format, args);
			}
			catch (FormatException) { }
			if (text == format && args.Length > 0)
				text += " " + string.Join(" ", args);
			Console.Error.WriteLine("mvx " + level + ": " + text);
		}
	}

	/// <summary>Run by the setup for each such class in the app's assembly.</summary>
	public interface IMvxBootstrapAction
	{
		void Run();
	}
}

namespace Cirrious.CrossCore.Plugins
{
	public interface IMvxPluginLoader
	{
		void EnsureLoaded();
	}

	/// <summary>Loads the plugin <typeparamref name="TPluginLoader"/> (registers its service) when the setup runs.</summary>
	public class MvxPluginBootstrapAction<TPluginLoader> : IMvxBootstrapAction where TPluginLoader : IMvxPluginLoader, new()
	{
		public virtual void Run()
		{
			new TPluginLoader().EnsureLoaded();
		}
	}
}

namespace Cirrious.CrossCore.Converters
{
	/// <summary>
	/// There is no ConvertBack here, unlike MvvmCross, whose value converters can also convert a
	/// value back from the view to the view model.
	/// </summary>
	public interface IMvxValueConverter
	{
		object Convert(object value, Type targetType, object parameter, CultureInfo culture);
	}

	public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
	{
		object IMvxValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return Convert((TFrom)value, targetType, parameter, culture);
		}

		protected abstract TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture);
	}
}

namespace Cirrious.CrossCore.UI
{
	/// <summary>`Converter=Visibility`: a true value (true, non-empty, non-zero, non-null) shows the view, else it is gone.</summary>
	public class VisibilityValueConverter : MvxValueConverter<object, ViewStates>
	{
		protected virtual bool Inverted => false;

		protected override ViewStates Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value.ConvertToBoolean() != Inverted ? ViewStates.Visible : ViewStates.Gone;
		}
	}

	/// <summary>`Converter=InvertedVisibility`: the opposite of Visibility.</summary>
	public class InvertedVisibilityValueConverter : VisibilityValueConverter
	{
		protected override bool Inverted => true;
	}
}
