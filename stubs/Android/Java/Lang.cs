// A stand-in for the Android host: the Java object model that Xamarin.Android binds (`Java.Lang`).
using System;

namespace Java.Lang
{
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	public class Object : IJavaObject
	{
		public Object() { }

		/// <summary>
		/// Both arguments are ignored in this stub, whereas in Xamarin.Android the object takes
		/// over the JNI handle it is given.
		/// </summary>
		public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }

		/// <summary>
		/// Always zero in this stub, where Xamarin.Android gives the object's JNI reference.
		/// </summary>
		public IntPtr Handle => IntPtr.Zero;

		public void Dispose() { Dispose(true); }

		/// <summary>
		/// Releases nothing in this stub, whereas Xamarin.Android frees the JNI reference here.
		/// </summary>
		protected virtual void Dispose(bool disposing) { }

		/// <summary>The .NET value this Java object wraps (for boxed primitives and strings), else the object itself.</summary>
		public virtual object Value => this;

		public static implicit operator Object(int value) => new Boxed(value);
		public static implicit operator Object(long value) => new Boxed(value);
		public static implicit operator Object(bool value) => new Boxed(value);
		public static implicit operator Object(double value) => new Boxed(value);
		public static implicit operator Object(string value) => value == null ? null : new Boxed(value);

		public static explicit operator int(Object value) => Convert.ToInt32(value.Value);
		public static explicit operator long(Object value) => Convert.ToInt64(value.Value);
		public static explicit operator bool(Object value) => Convert.ToBoolean(value.Value);
		public static explicit operator string(Object value) => value?.ToString();

		class Boxed : Object
		{
			readonly object value;
			public Boxed(object value) { this.value = value; }
			public override object Value => value;
			public override string ToString() => Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
			public override bool Equals(object obj) => obj is Boxed b ? Equals(value, b.value) : Equals(value, obj);
			public override int GetHashCode() => value?.GetHashCode() ?? 0;
		}
	}

	public interface ICharSequence : IJavaObject
	{
		int Length();
		char CharAt(int index);
	}

	public class String : Object, ICharSequence
	{
		readonly string value;
		public String(string value) { this.value = value ?? ""; }
		public int Length() => value.Length;
		public char CharAt(int index) => value[index];
		public override object Value => value;
		public override string ToString() => value;
	}

	public class Throwable : System.Exception
	{
		public Throwable() { }
		public Throwable(string message) : base(message) { }
	}

	public class Exception : Throwable
	{
		public Exception() { }
		public Exception(string message) : base(message) { }
	}

	public class Error : Throwable
	{
		public Error() { }
		public Error(string message) : base(message) { }
	}

	public class OutOfMemoryError : Error
	{
	}

	public sealed class Boolean : Object
	{
		readonly bool value;
		public Boolean(bool value) { this.value = value; }
		public override object Value => value;
		public override string ToString() => value ? "true" : "false";
	}

	public sealed class Integer : Object
	{
		readonly int value;
		public Integer(int value) { this.value = value; }
		public override object Value => value;
		public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	public sealed class Long : Object
	{
		readonly long value;
		/// <summary>
		/// Text that does not parse throws .NET's FormatException in this stub, where Java throws
		/// NumberFormatException.
		/// </summary>
		public Long(string s) { value = long.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }
		public override object Value => value;
		public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>A class as Java names it; here the .NET type of an app's component (a service).</summary>
	public sealed class Class : Object
	{
		Class(Type type) { Type = type; }
		public static Class FromType(Type type) => new Class(type);
		internal Type Type { get; }
	}

	public static class Character
	{
		public static bool IsDigit(char c) => char.IsDigit(c);
	}

	public static class Thread
	{
		public static void Sleep(long millis) { System.Threading.Thread.Sleep((int)millis); }
	}
}
