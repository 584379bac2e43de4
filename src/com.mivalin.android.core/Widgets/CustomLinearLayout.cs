/*
 * LinearLayout with boolean visibility properties that map true to Visible and false to Gone.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Util;
using Android.Widget;

namespace com.mivalin.android.core
{
    public class CustomLinearLayout : LinearLayout
    {
        public CustomLinearLayout(Context context) : base(context)
        {
        }

        public CustomLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CustomLinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public CustomLinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        /// <summary>
        /// JNI-handle constructor that Xamarin.Android uses when it builds a managed wrapper around
        /// an existing Java object.
        /// </summary>
        protected CustomLinearLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Reads true only for Visible, so a view set to Invisible elsewhere reads as false.
        /// Writing false uses Gone, which also removes the view's space from the layout.
        /// </summary>
        public bool Shown
        {
            get
            {
                return Visibility == ViewStates.Visible;
            }
            set
            {
                if (value)
                {
                    Visibility = ViewStates.Visible;
                }
                else
                {
                    Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Maps exactly as Shown does in both getter and setter: true to Visible and false to Gone.
        /// </summary>
        public bool ReverseHidden
        {
            get
            {
                return Visibility == ViewStates.Visible;
            }
            set
            {
                if (value)
                {
                    Visibility = ViewStates.Visible;
                }
                else
                {
                    Visibility = ViewStates.Gone;
                }
            }
        }
    }
}
