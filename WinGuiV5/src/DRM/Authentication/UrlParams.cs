/*
 * Holds a URL-encoded parameter string as bytes, used both as a query string and as a POST body.
 * It can be built from raw text or bytes, from a dictionary of keys and values, or from a format
 * template with escaped arguments. It can also be joined with '&' or parsed back into a
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WinGuiV5.DRM.Authentication
{
    public class UrlParams
    {
        /// <summary>
        /// Only the dictionary constructors set this to the form content type; the string, byte[]
        /// and template constructors, the implicit conversions and Combine leave it null.
        /// </summary>
        public string ContentType { get; set; }
        public byte[] AsBytes { get; protected set; }

        public string AsString
        {
            get { return EncodingHelper.GetString(this.AsBytes); }
            set { this.AsBytes = EncodingHelper.GetBytes(value); }
        }

        public UrlParams(byte[] data) { this.AsBytes = data; }
        public UrlParams(string data) { this.AsString = data; }

        private static string UrlEncode(object data)
        {
            // Only string and byte[] are accepted; byte arrays are turned into text by
            // EncodingHelper before escaping.
            var str = data is string ? data as string : data is byte[] ? EncodingHelper.GetString((byte[])data) : null;
            if (str == null) throw new NotSupportedException("Unknown data type: " + data.GetType() + "! Supported types are: string and byte[].");
            return Uri.EscapeDataString(str);
        }

        private static string UrlDecode(string data) { return Uri.UnescapeDataString(data); }

        private void SetUrlParams<TKey, TValue>(Dictionary<TKey, TValue> urlParams)
        {
            // Pairs are joined as key=value with '&', and a null value yields the bare key, so
            // {"a":"1 2","b":null} gives "a=1%202&b".
            var data = String.Join("&", urlParams.Select(kvp => UrlEncode(kvp.Key) + (kvp.Value == null ? "" : "=" + UrlEncode(kvp.Value))));
            this.AsString = data;
        }

        protected UrlParams()
        {
            this.ContentType = "application/x-www-form-urlencoded";
        }
        public UrlParams(Dictionary<byte[], byte[]> urlParams) : this() { this.SetUrlParams(urlParams); }
        public UrlParams(Dictionary<string, byte[]> urlParams) : this() { this.SetUrlParams(urlParams); }
        public UrlParams(Dictionary<string, string> urlParams) : this() { this.SetUrlParams(urlParams); }

        private void SetTemplatedParams(string template, IEnumerable<object> args)
        {
            var encodedParams = args.Select(x => UrlEncode(x));
            // Each argument is escaped before it is placed into the template, so "u={0}&p={1}"
            // with "a b" and "c&d" gives "u=a%20b&p=c%26d"; the template text itself is not
            // escaped.
            var data = String.Format(template, (object[])encodedParams.ToArray());
            this.AsString = data;
        }
        public UrlParams(string template, params string[] args) { this.SetTemplatedParams(template, args); }
        public UrlParams(string template, params byte[][] args) { this.SetTemplatedParams(template, args); }

        public static implicit operator UrlParams(string data) { return new UrlParams(data); }
        public static implicit operator UrlParams(byte[] data) { return new UrlParams(data); }
        public static implicit operator UrlParams(Dictionary<string, string> postValues) { return new UrlParams(postValues); }

        public UrlParams Combine(UrlParams b)
        {
            var x = this.AsString;
            var y = b == null ? null : b.AsString;
            // A blank or null side is dropped so that no stray '&' appears; when both sides are
            // present the result is "x&y".
            return (UrlParams)(string.IsNullOrWhiteSpace(x) ? y : (string.IsNullOrWhiteSpace(y) ? x : x + "&" + y));
        }

        public Dictionary<string, string> GetAsDictionary()
        {
            // Each pair splits at its first '=' only, so values may contain '='. A pair without
            // '=' maps to null, and a repeated key makes ToDictionary throw ArgumentException.
            var parts = AsString.Split('&').Select(x => x.Split(new[] { '=' }, 2));
            return parts.ToDictionary(x => UrlDecode(x[0]), x => (x.Length >= 2) ? UrlDecode(x[1]) : null);
        }

        /// <summary>
        /// Same as a.Combine(b), so the left operand must not be null while the right one may be.
        /// </summary>
        public static UrlParams operator +(UrlParams a, UrlParams b) { return a.Combine(b); }
    }
}
