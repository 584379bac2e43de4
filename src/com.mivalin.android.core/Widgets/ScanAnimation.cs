using Android.Content;
using Android.Graphics;
using Android.Views;

namespace com.mivalin.android.core
{
    // The overlay the scanning screens lay over the scanner view; its tint tells online from offline scanning.
    public class ScanAnimation : View
    {
        /// <summary>
        /// Starts transparent, the online look.
        /// </summary>
        public ScanAnimation(Context context) : base(context)
        {
            SetBackgroundStrokeToNormal();
        }

        public void SetBackgroundStrokeToNormal()
        {
            SetBackgroundColor(Color.Transparent);
        }

        public void SetBackgroundStrokeToOffline()
        {
            // A red tint at alpha 80 of 255, about 31% opaque, over the scanner view.
            SetBackgroundColor(new Color(239, 83, 80, 80));
        }
    }
}
