using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Droid.Platform;

namespace com.mivalin.android.core
{
    public class CustomSpinner : Spinner
    {
        private OnSpinnerEventsListener Listener;
        private bool OpenInitiated = false;
        private ArrayAdapter<String> spinnerArrayAdapter;
        public CustomSpinner(Context context, List<int> values) : base(context) {
        }
        public CustomSpinner(Context context, IAttributeSet attrs, int defStyleAttr, SpinnerMode mode) : base(context, attrs, defStyleAttr, mode){

        }

        public CustomSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public CustomSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CustomSpinner(Context context, SpinnerMode mode) : base(context, mode){}

        public override bool PerformClick()
        {
            // Set before the listener and base click run, so the focus regain after the popup
            // closes sees the open state.
            OpenInitiated = true;
            // register that the Spinner was opened so we have a status
            // indicator for the activity(which may lose focus for some other
            // reasons)
            if (Listener != null) {
                Listener.OnSpinnerOpened();
            }
            return base.PerformClick();
        }

        // This is the public method we use to bind our custom events to
        // the Spinner
        public void SetSpinnerEventsListener(OnSpinnerEventsListener onSpinnerEventsListener)
        {
            Listener = onSpinnerEventsListener;
        }

        // This is the public method we use in the Fragment when we are
        // handling the onWindowFocusChanged so we can have a callback with the
        // status of the Spinner closed event
        public void PerformClosedEvent()
        {
            // Cleared first, so a later focus change does not report a second close for the same
            // open.
            OpenInitiated = false;
            if (Listener != null) {
                Listener.OnSpinnerClosed();
            }
        }

        // Mainly for the Fragment use (see above)
        public bool HasBeenOpened()
        {
            return OpenInitiated;
        }

        // This method is triggered when PopUp or Dialog is closed
        public override void OnWindowFocusChanged(bool hasWindowFocus)
        {
            base.OnWindowFocusChanged(hasWindowFocus);

            // Only a focus regain after PerformClick counts as a close. Losing focus, or regaining
            // it without an open, does nothing.
            if (HasBeenOpened() & hasWindowFocus) {
                PerformClosedEvent();
            }
        }

        public void Initialize(List<int> values) {
            this.spinnerArrayAdapter = new ArrayAdapter<string>(Context, Resource.Layout.spinner_closed_text_view);
            spinnerArrayAdapter.SetDropDownViewResource(Resource.Layout.spinner_text_view);

            spinnerArrayAdapter.AddAll(values);
            Adapter = spinnerArrayAdapter;
            SetSpinnerOpenedClosedListener();
        }

        public void SetSpinnerOpenedClosedListener() {
            // Starts on the last entry. With three values, Count - 1 selects index 2.
            SetSelection(Count - 1);
            // Replaces any listener set earlier, since only one is held.
            SetSpinnerEventsListener(new CustomSpinnerEventListener());
        }

        //this is the interface that will pass back the two custom events
        public interface OnSpinnerEventsListener
        {
            void OnSpinnerOpened();

            void OnSpinnerClosed();
        }

        /// <summary>
        /// Pauses scanning while the dropdown is open and resumes it on close. Nothing happens when
        /// the top activity is not MainActivity.
        /// </summary>
        public class CustomSpinnerEventListener : OnSpinnerEventsListener
        {

            public void OnSpinnerClosed()
            {
                // Looked up on each event so the activity on top at that moment is used.
                var topAct = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
                if (topAct is MainActivity)
                {
                    MainActivity act = (MainActivity)topAct;
                    act.ResumeScanning();
                }
            }

            public void OnSpinnerOpened()
            {
                var topAct = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
                if (topAct is MainActivity)
                {
                    MainActivity act = (MainActivity)topAct;
                    act.PauseScanning();
                }
            }
        }
    }
}
