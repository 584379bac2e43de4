/*
 * Computes an HMAC-SHA512 of a UTF-8 message keyed by a hex-encoded secret, and returns it as 128
 * uppercase hex digits without dashes.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Shared.MivaLin.Utils
{
    public static class HashUtils
    {
        public static string HmacCalc(string message, string secret)
        {
            UTF8Encoding encoder = new UTF8Encoding();
            byte[] secBytes = HexDecode(secret);
            byte[] msgBytes = encoder.GetBytes(message);

            HMACSHA512 hmac = new HMACSHA512(secBytes);
            byte[] hash = hmac.ComputeHash(msgBytes);

            return BitConverter.ToString(hash).Replace("-", "").ToUpper();
        }

        public static byte[] HexDecode(string hex)
        {
            // Two characters make one byte, e.g. "0aFF" gives {0x0A, 0xFF}; an odd last character
            // is dropped, and non-hex text makes byte.Parse throw FormatException.
            byte[] arr = new byte[hex.Length >> 1];

            for (int i = 0; i < hex.Length >> 1; ++i)
            {
                arr[i] = byte.Parse(hex.Substring(i << 1, 2), NumberStyles.HexNumber);
            }

            return arr;
        }
    }
}
