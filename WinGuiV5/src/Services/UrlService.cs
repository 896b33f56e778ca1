#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace WinGuiV5.Services
{
    /// <summary>
    /// Builds URIs from a host plus query and fragment parameters (escaped, joined with '&amp;').
    /// </summary>
    public class UrlService : IUrlService
    {
        public Uri GetUri(string host, object queryParams)
        {
            // The public properties of the object become the query parameters.
            var query = queryParams?.GetType().GetProperties()
                .ToDictionary(p => p.Name, p => p.GetValue(queryParams)?.ToString());
            return GetUri(host, query, null);
        }

        public Uri GetUri(string host, IDictionary<string, string> queryParams, IDictionary<string, string> fragmentParams = null)
        {
            var builder = new UriBuilder(host)
            {
                Query = Join(queryParams),
                Fragment = Join(fragmentParams)
            };
            return builder.Uri;
        }

        public Uri GetUri(string host, UTMparameters queryParams, IDictionary<string, string> fragmentParams = null)
        {
            return GetUri(host, queryParams?.ToDictionary(), fragmentParams);
        }

        public Uri GetUri(string host, UTMsource source, IDictionary<string, string> fragmentParams = null)
        {
            return GetUri(host, new UTMparameters(source, UTMmedium.Product, UTMcampaign.General), fragmentParams);
        }

        public Uri GetUri(string host, IDictionary<string, string> fragmentParams = null)
        {
            return GetUri(host, (IDictionary<string, string>)null, fragmentParams);
        }

        private static string Join(IDictionary<string, string> parameters)
        {
            if (parameters == null || parameters.Count == 0)
            {
                return string.Empty;
            }

            return string.Join("&", parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
        }
    }
}
