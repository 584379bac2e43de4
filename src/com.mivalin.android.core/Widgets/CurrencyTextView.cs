// The app's price view: a TextView that shows the amount of money it is given.
using System.Globalization;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace com.mivalin.android.core
{
    public class CurrencyTextView : TextView
    {
        private string symbol = "";
        /// <summary>
        /// money returns the value exactly as set, not rounded to the two decimals shown.
        /// </summary>
        private double amount;

        public CurrencyTextView(Context context) : base(context)
        {
        }

        public CurrencyTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public double money
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
                // The format uses a dot and two decimals whatever the device locale. For example,
                // 12.5 shows "12.50" after the symbol.
                Text = symbol + value.ToString("0.00", CultureInfo.InvariantCulture);
            }
        }

        public float size { get; set; }

        /// <summary>
        /// The new symbol only shows from the next money set; the text already shown keeps the old
        /// one. A null symbol counts as no symbol.
        /// </summary>
        public void SetSymbol(string symbol)
        {
            this.symbol = symbol ?? "";
        }
    }
}
