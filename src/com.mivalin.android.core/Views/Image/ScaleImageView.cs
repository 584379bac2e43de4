using Android.Content;
using Android.Util;
using Android.Widget;

namespace com.mivalin.android.core.Views.Image
{
    // The invoice image view; it shows the bitmap it is given (pinch-zoom is drawing, which the app leaves to Android).
    public class ScaleImageView : ImageView
    {
        /// <summary>
        /// Only the constructor used by layout inflation.
        /// </summary>
        public ScaleImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
