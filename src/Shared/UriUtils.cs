/*
 * Extracts query parameters from a URI string with a regex. A later duplicate key overwrites an
 * earlier one, and a key with no value is skipped. Example: "?a=1&b=2&a=3" gives a=3 and b=2.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Shared
{
    public static class UriUtils
    {
        private static readonly Regex _regex = new Regex(@"[?|&]([\w\.]+)=([^?|^&]+)");
        public static IReadOnlyDictionary<string, string> ParseQueryString(string uri)
        {
            Match match = _regex.Match(uri);
            var paramaters = new Dictionary<string, string>();
            while (match.Success)
            {
                paramaters[match.Groups[1].Value] = match.Groups[2].Value;
                match = match.NextMatch();
            }
            return paramaters;
        }
    }
}
