/*
 * Adapts a .NET Action to Android's View.IOnClickListener so a lambda can be passed to
 * SetOnClickListener.
 */
using System;
using System.Json;
using Android.Widget;
using Android.Content;
using Android.Util;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using static Android.Support.V7.Widget.RecyclerView;
using Shared;
using Android.App;
using Android.Views;
using Android.Support.Graphics.Drawable;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V4.Content;
using System.Linq.Expressions;
using Android.Support.V4.Widget;
using Android.Renderscripts;
using com.mivalin.devices.android;
using Android.Graphics.Drawables.Shapes;
using Android.Net.Wifi;
using com.mivalin.devices.api;
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Views;
using Android.Hardware;
using System.Security;
using Android.Views.InputMethods;
using Android.Support.V4.Text;
using Android.Support.V4.View;
using static com.mivalin.android.core.ProgressDialog;
using Android.InputMethodServices;
using Android.Text.Style;

namespace com.mivalin.android.core
{
    /// <summary>
    /// Derives from Java.Lang.Object because Xamarin.Android needs a Java peer for a managed class
    /// that implements a Java interface.
    /// </summary>
    public class ButtonOnClickListener : Java.Lang.Object, View.IOnClickListener
    {

        Action onClick;

        public ButtonOnClickListener(Action action)
        {
            onClick = action;
        }

        /// <summary>
        /// Invokes the stored action with no arguments and ignores the clicked view. There is no
        /// null check, so a listener built with null throws NullReferenceException on the first
        /// click.
        /// </summary>
        public void OnClick(View v)
        {
            onClick();
        }
    }
}
