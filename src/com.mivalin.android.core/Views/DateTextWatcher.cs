/*
 * Rewriting Expiry.Text fires AfterTextChanged again. That second pass finds the text already in
 * MM/YY form and only then runs the date check.
 */
using System;
using System.Globalization;
using System.Linq;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Widget;
using Java.Lang;
using Shared;

namespace com.mivalin.android.core.Views
{
    // Formats the card expiry field as MM/YY while it is typed and marks a month that is invalid or past.
    public class DateTextWatcher : Java.Lang.Object, ITextWatcher
    {
        private EditText Expiry;
        private Drawable ErrorIcon;

        public DateTextWatcher(EditText expiry, Drawable errorIcon)
        {
            Expiry = expiry;
            ErrorIcon = errorIcon;
        }

        public void AfterTextChanged(IEditable s)
        {
            // Only the first four digits are kept and every other character is dropped. For
            // example, "1a2/345" gives "1234", which is shown as "12/34".
            string digits = new string(s.ToString().Where(char.IsDigit).Take(4).ToArray());
            string str = digits.Length > 2 ? digits.Insert(2, "/") : digits;

            if (str != s.ToString())
            {
                Expiry.Text = str;
                Expiry.SetSelection(str.Length);
                return;
            }

            DateTime expiryDate;
            // Shorter input, while still being typed, shows no error. A full "03/25" parses as 1
            // March 2025 and stays valid until 1 April 2025, so the card counts through its expiry
            // month; "13/25" fails to parse and is marked.
            bool valid = str.Length < 5 || (DateTime.TryParseExact(str, "MM/yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out expiryDate)
                && expiryDate.AddMonths(1) > DateTime.Now);
            // A null message clears any error shown earlier.
            Expiry.SetError(valid ? null : LanguageUtils.LocalizedString("Description_50004"), ErrorIcon);
        }

        public void BeforeTextChanged(ICharSequence s, int start, int count, int after) { }

        public void OnTextChanged(ICharSequence s, int start, int before, int count) { }
    }
}
