/*
 * Inserts a dash after every four digits of a card number typed into an EditText, and drops a
 * trailing dash left behind by deletion. Writing CardNo.Text fires OnTextChanged again, but the
 * new length is no longer a multiple of five, so that nested call changes nothing.
 */
using Android.Widget;
using Android.Text.Style;
using Java.Lang;
using Android.Text;

namespace com.mivalin.android.core.Views
{
    public class FourDigitCardFormatWatcher : Java.Lang.Object, ITextWatcher, INoCopySpan
    {
        private static char dash = '-';
        private EditText CardNo;

        public FourDigitCardFormatWatcher(EditText cardNo)
        {
            CardNo = cardNo;
        }

        public void AfterTextChanged(IEditable s) { }

        public void BeforeTextChanged(ICharSequence s, int start, int count, int after) { }

        public void OnTextChanged(ICharSequence s, int start, int before, int count)
        {
            string str = s.ToString();

            // A length of 5, 10 or 15 ending in a dash, e.g. "1234-" after deleting a digit, is
            // trimmed to "1234".
            if (str.Length > 0 && str.Length % 5 == 0)
            {
                char c = str[str.Length - 1];

                if (c == dash)
                {
                    str = str.Remove(str.Length - 1);
                    CardNo.Text = str;
                    CardNo.SetSelection(str.Length);
                }
            }

            if (str.Length > 0 && (str.Length % 5) == 0)
            {
                char c = str[str.Length - 1];

                // "12345" becomes "1234-5". The split limit stops once four groups exist, so
                // "1234-5678-1234-56785" stays as typed.
                if (Character.IsDigit(c) && TextUtils.Split(str, dash.ToString()).Length <= 3)
                {
                    str = str.Insert(str.Length - 1, dash.ToString());
                    CardNo.Text = str;
                    CardNo.SetSelection(str.Length);
                }
            }
        }
    }
}
