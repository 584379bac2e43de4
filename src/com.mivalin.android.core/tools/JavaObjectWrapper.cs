/*
 * Wraps any .NET value as a Java.Lang.Object for Java-typed APIs.
 */
using System;

namespace com.mivalin.android.core.tools
{
	public class JavaObjectWrapper<T>:Java.Lang.Object
	{
		public T Obj { get; set;}
	}
}
