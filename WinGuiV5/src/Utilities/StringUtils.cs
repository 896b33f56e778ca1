/*
 * Parses leading parts off a string passed by ref, shortening it in place only when something is
 * consumed.
 */
using System;
using System.Linq;

namespace WinGuiV5.Utilities
{
    public static class StringUtils
    {
        /// <summary>
        /// Returns the text before the first delimiter and leaves str holding what follows it:
        /// "open a b" gives "open", and str becomes "a b". Without a delimiter, the whole str is
        /// returned and str stays as it was.
        /// </summary>
        public static string PopFirstToken(ref string str, char delimiter = ' ')
        {
            if (string.IsNullOrEmpty(str))
                return string.Empty;

            var index = str.IndexOf(delimiter.ToString(), StringComparison.InvariantCultureIgnoreCase);
            if (index == -1)
                return str;

            var token = str.Substring(0, index);
            str = str.Substring(index + 1);
            return token;
        }

        public static bool TryRemovePrefix(ref string str, string prefix, bool trimWhitespace = true)
        {
            if (!str.StartsWith(prefix))
                return false;

            str = str.Substring(prefix.Length).TrimStart(' ');

            if (trimWhitespace)
                while (str.Length > 0 && string.IsNullOrWhiteSpace(str.FirstOrDefault().ToString()))
                    str = str.Substring(1);

            return true;
        }
    }
}
