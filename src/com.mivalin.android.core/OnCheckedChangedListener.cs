/*
 * Adapts a C# Action<bool> to Android's checked-change listener and passes on only the new checked
 * state; with a null action, changes do nothing.
 */
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;

namespace com.mivalin.android.core
{
	public class OnCheckedChangedListener: Java.Lang.Object, CompoundButton.IOnCheckedChangeListener
	{

		private Action<bool> DidChange;

		public OnCheckedChangedListener(Action<bool> DidChange)
		{
			this.DidChange = DidChange;
		}

		public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
		{
			if(DidChange != null)
				DidChange(isChecked);
		}
	}
}
