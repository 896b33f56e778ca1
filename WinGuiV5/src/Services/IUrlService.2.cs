/*
 * Declares overloads that build a Uri from a host plus query parameters given as an object, a
 * string dictionary, UTMparameters or a UTMsource, most with optional fragment parameters. It also
 * defines the UTM enums, whose Description attributes hold the literal text values.
 */
using System;
using System.Collections.Generic;

namespace WinGuiV5.Services
{
    public interface IUrlService
    {
        /// <summary>
        /// This overload takes the query parameters as a plain object and has no fragment
        /// parameter.
        /// </summary>
        Uri GetUri(string host, object queryParams);

        Uri GetUri(string host, IDictionary<string, string> queryParams, IDictionary<string, string> fragmentParams = null);

        Uri GetUri(string host, UTMparameters queryParams, IDictionary<string, string> fragmentParams = null);

        Uri GetUri(string host, UTMsource source, IDictionary<string, string> fragmentParams = null);

        /// <summary>
        /// A call GetUri(host, dictionary) binds here, not to the query-dictionary overload,
        /// because C# prefers the candidate that needs no default value filled in. The dictionary
        /// then becomes fragment parameters. To reach the query overload, name the argument
        /// queryParams or also pass fragmentParams.
        /// </summary>
        Uri GetUri(string host, IDictionary<string, string> fragmentParams = null);
    }

    /// <summary>
    /// Each Description string carries the literal value, for example App maps to desktop-app and
    /// Notification to desktop-noti.
    /// </summary>
    public enum UTMsource
    {
        [System.ComponentModel.Description("desktop-app")]
        App,

        [System.ComponentModel.Description("desktop-noti")]
        Notification
    }

    public enum UTMmedium
    {
        [System.ComponentModel.Description("product")]
        Product
    }

    public enum UTMcampaign
    {
        [System.ComponentModel.Description("general")]
        General,

        [System.ComponentModel.Description("email-addon-promo")]
        EmailAddonPromo
    }
}
