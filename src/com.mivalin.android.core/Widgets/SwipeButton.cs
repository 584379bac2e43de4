using Android.Content;
using Android.Util;
using Android.Widget;

namespace com.mivalin.android.core
{
    // The "swipe to pay" button of UserDetailsView: a completed swipe validates the card
    // fields and pays; once touched, the view stops its hint animation.
    public class SwipeButton : RelativeLayout
    {
        public bool DidTouch { get; private set; }

        public SwipeButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Without Clickable, PerformClick is never reached.
            Clickable = true;
        }

        /// <summary>
        /// DidTouch is set before validation, so the hint stops even when validation fails. Paying
        /// needs Context to be the UserDetailsView itself; under a wrapped context nothing happens.
        /// The click is always consumed.
        /// </summary>
        public override bool PerformClick()
        {
            DidTouch = true;
            var view = Context as UserDetailsView;
            if (view != null && view.validateInput())
            {
                view.payTransaction();
            }
            return true;
        }
    }
}
