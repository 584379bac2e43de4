/*
 * Checks an email address against Android's built-in email pattern, requiring a whole-string
 * match.
 */
using Android.Util;
using System;

namespace com.mivalin.android.core.MobilePayment
{
    public static class PaymentValidator
    {
        public static bool isEmail(String emailAddress)
        {
            return Patterns.EmailAddress.Matcher(emailAddress).Matches();
        }
    }
}
