/*
 * A TagTextView with the localized age-restriction text in a fixed colour.
 */
using Android.Graphics;
using Shared;

namespace com.mivalin.android.core
{
    public class AgeRestrictionTextView : TagTextView
    {
        public AgeRestrictionTextView() : base(LanguageUtils.LocalizedString("ageRestrictionTag"), Color.ParseColor("#ef5350")) { }
    }
}
