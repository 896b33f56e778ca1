/*
 * Converts strings to and from percent-encoded URL form for WebDAV paths, using either plain UTF-8
 * escaping or a CESU-8 variant in which each UTF-16 surrogate code unit is written as its own
 * three-byte sequence. WebDavEncodingHelper picks the scheme once, from the Windows version in the
 * registry. Its UrlEncode and UrlDecode then delegate either to
 * Uri.EscapeDataString/UnescapeDataString or to Cesu8Utils.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace WinGuiV5.WebDAV
{
    public static class Cesu8Utils
    {
        // Based on CESU-8 encoding, more info https://en.wikipedia.org/wiki/CESU-8
        public static string UrlEncode(string str)
        {
            var sb = new StringBuilder();
            int startIndex = 0;
            for (int i = 0; i < str.Length; ++i)
            {
                var ch = str[i];

                // Valid character, encode with standard .NET line.
                if (ch < 0xD800 || ch > 0xDFFF)
                    continue;

                // Flushes the non-surrogate run since the last surrogate through standard
                // escaping, then writes the surrogate's 16 bits as 1110xxxx 10xxxxxx 10xxxxxx; for
                // example 0xD83D gives %ED%A0%BD.
                sb.Append(Uri.EscapeDataString(str.Substring(startIndex, i - startIndex)));
                sb.AppendFormat("%{0:X2}%{1:X2}%{2:X2}", (byte)(0xE0 | ((ch >> 12) & 0xF)), (byte)(0x80 | ((ch >> 6) & 0x3F)),
                    (byte)(0x80 | (ch & 0x3F)));

                startIndex = i + 1;
            }

            // startIndex stays 0 only when no surrogate was found, so the whole string takes the
            // standard path.
            if (startIndex == 0)
                return Uri.EscapeDataString(str);

            sb.Append(Uri.EscapeDataString(str.Substring(startIndex, str.Length - startIndex)));
            return sb.ToString();
        }

        public static string UrlDecode(string str)
        {
            // Standard unescaping runs first; the loop then looks for %XX%XX%XX triples still
            // present in the result.
            str = Uri.UnescapeDataString(str);

            var sb = new StringBuilder();
            int startIndex = 0;
            for (int i = 0; i < str.Length - 8; ++i) // We need at least 9 characters to decode a CESU-8 character.
            {
                // A candidate needs '%' at offsets 0, 3 and 6; byte.Parse throws FormatException
                // if a pair after those signs is not hex.
                if (str[i] != '%' || str[i + 3] != '%' || str[i + 6] != '%')
                    continue;
                var b1 = byte.Parse(str.Substring(i + 1, 2), System.Globalization.NumberStyles.HexNumber);
                var b2 = byte.Parse(str.Substring(i + 4, 2), System.Globalization.NumberStyles.HexNumber);
                var b3 = byte.Parse(str.Substring(i + 7, 2), System.Globalization.NumberStyles.HexNumber);
                // Only a 1110xxxx lead byte followed by two 10xxxxxx bytes is accepted; the three
                // are merged back into one 16-bit char, reversing Cesu8Utils.UrlEncode (%ED%A0%BD
                // gives 0xD83D).
                if ((b1 & 0xF0) != 0xE0 || (b2 & 0xC0) != 0x80 || (b3 & 0xC0) != 0x80)
                    continue;

                sb.Append(str, startIndex, i - startIndex);
                sb.Append((char)(((b1 & 0xF) << 12) | ((b2 & 0x3F) << 6) | (b3 & 0x3F)));
                // Skips the rest of the nine-character triple; the loop's ++i then lands on the
                // character after it.
                i += 8;
                startIndex = i + 1;
            }

            if (startIndex == 0)
                return str;

            sb.Append(str, startIndex, str.Length - startIndex);
            return sb.ToString();
        }
    }

    public static class WebDavEncodingHelper
    {
        /// <summary>
        /// Optional error sink; when it is null, failures are not reported.
        /// </summary>
        public static Action<string, Exception> LogError;

        public static bool IsAtLeastWinVersion(int major, int releaseId)
        {
            try
            {
                const string CV_PATH = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion";
                // Registry.GetValue returns -1 when the value is absent; a missing key yields
                // null, the cast then throws, and the catch returns false.
                int majorVersion = (int) Microsoft.Win32.Registry.GetValue(CV_PATH, "CurrentMajorVersionNumber", -1);
                if (majorVersion < major)
                    return false;
                if (majorVersion > major)
                    return true;

                // With an equal major version, the leading digits of ReleaseId decide; for example
                // "1709" checked against 1709 gives true.
                string releaseIdStr = (string) Microsoft.Win32.Registry.GetValue(CV_PATH, "ReleaseId", "");
                string numberPart = Regex.Match(releaseIdStr, "^(\\d+)").Groups[1].Value;
                // An empty number part is logged, then Int32.Parse throws, so the catch logs again
                // and returns false.
                if (String.IsNullOrEmpty(numberPart))
                    LogError?.Invoke($"Windows ReleaseId is invalid: {releaseIdStr}", null);
                return Int32.Parse(numberPart) >= releaseId;
            }
            catch (Exception e)
            {
                LogError?.Invoke("Exception while determining Windows version", e);
                return false;
            }
        }

        /// <summary>
        /// Evaluated once, on first access of Encoding: Windows 10 release 1709 or later uses
        /// UTF-8, and anything else, including a failed check, uses CESU-8.
        /// </summary>
        private static Lazy<WebDavEncoding> _encoding = new Lazy<WebDavEncoding>(() =>
            IsAtLeastWinVersion(10, 1709) ? WebDavEncoding.Utf8 : WebDavEncoding.Cesu8);

        public static WebDavEncoding Encoding => _encoding.Value;

        public static string UrlEncode(string str)
        {
            if (Encoding != WebDavEncoding.Cesu8)
                return Uri.EscapeDataString(str);

            return Cesu8Utils.UrlEncode(str);
        }

        public static string UrlDecode(string str)
        {
            if (Encoding != WebDavEncoding.Cesu8)
                return Uri.UnescapeDataString(str);

            return Cesu8Utils.UrlDecode(str);
        }
    }
}
