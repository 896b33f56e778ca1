using System;
using System.Collections.Generic;
using System.Linq;

namespace WinGuiV5.Utilities
{
    public static class UriExtensions
    {
        /// <summary>
        /// Appends the pairs (escaped) to the uri's query, after any parameters it already has.
        /// </summary>
        public static Uri ExtendQuery(this Uri uri, IDictionary<string, string> values)
        {
            var builder = new UriBuilder(uri);
            var added = string.Join("&", values.Select(pair => Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value ?? string.Empty)));
            var query = builder.Query.TrimStart('?');
            builder.Query = query.Length == 0 ? added : query + "&" + added;
            return builder.Uri;
        }
    }
}
