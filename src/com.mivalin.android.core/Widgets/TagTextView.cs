/*
 * Custom Android views: SmartImageView shows an image decoded from a byte array, and TagTextView
 * is a small centred badge label whose Deposit, Promotion and Security subclasses each pass in a
 * localized word. Only the code-built TagTextView constructor styles the badge, using the
 * application context; the constructors taking a Context and IAttributeSet only call the base view
 * and apply none of that styling.
 */
using Android.Widget;
using Android.Util;
using Android.Content;
using Android.Graphics;
using Android.App;
using Shared;
using Android.Views;

namespace com.mivalin.android.core
{
	public class SmartImageView : ImageView
	{
		/// <summary>
		/// Holds the bytes last assigned, even when they could not be decoded.
		/// </summary>
		private byte[] _rawImage;

		public SmartImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public SmartImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

		private void Initialize()
		{
		}

		/// <summary>
		/// Setting null clears the image; otherwise the whole array is decoded, and since
		/// DecodeByteArray returns null for bytes it cannot decode, such input also leaves the view
		/// empty.
		/// </summary>
		public byte[] RawImage
		{
            get { return _rawImage; }
            set {
					_rawImage = value;
                    if (_rawImage == null)
					{
					    SetImageBitmap(null);
					    return;
					}

					var bitmap = BitmapFactory.DecodeByteArray(_rawImage, 0, _rawImage.Length);

                SetImageBitmap(bitmap);
			}
		}
	}

	public class DepositTagTextView : TagTextView
    {
		public DepositTagTextView() : base(LanguageUtils.LocalizedString("deposit"), Color.ParseColor("#338cff")) { }
		public DepositTagTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public DepositTagTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }

    public class PromotionTagTextView : TagTextView
    {
        public PromotionTagTextView() : base(LanguageUtils.LocalizedString("promo"), Color.ParseColor("#338cff")) { }
        public PromotionTagTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public PromotionTagTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }

    public class SecurityTagTextView : TagTextView
    {
        public SecurityTagTextView() : base(LanguageUtils.LocalizedString("securityTag"), Color.ParseColor("#338cff")) { }
        public SecurityTagTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SecurityTagTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }

    public class TagTextView : TextView
    {
        /// <summary>
        /// Built with the application context rather than an activity, so it can be created without
        /// one.
        /// </summary>
        public TagTextView(string text, Color textColor) : base(Android.App.Application.Context)
        {
            SetBackgroundResource(Resource.Drawable.badge_circle_blue);
            // The text colour comes from the tagtext colour resource, resolved through
            // ContextCompat.
            Color tagTextColor = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.tagtext));
            SetTextColor(tagTextColor);
            Text = text;
            // TextView.TextSize is set in scaled pixels, so this is 10 sp.
            TextSize = 10;
            this.TextAlignment = TextAlignment.Center;
            Gravity = GravityFlags.Center;
            // The font file is loaded from the app's assets on every construction.
            Typeface = Android.Graphics.Typeface.CreateFromAsset(Context.Assets, "fonts/OpenSans-Regular.ttf");
        }

        public TagTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TagTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }
}
