#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace WinGuiV5.Services
{
    /// <summary>
    /// UTM MEDIUM.
    /// </summary>
    public enum UTMmedium
    {
        /// <summary>
        /// Product.
        /// </summary>
        [System.ComponentModel.Description("product")]
        Product = 0,
    }

    /// <summary>
    /// UTM SOURCE.
    /// </summary>
    public enum UTMsource
    {
        /// <summary>
        /// Desktop App.
        /// </summary>
        [System.ComponentModel.Description("desktop-app")]
        App = 0,

        /// <summary>
        /// Desktop Notification.
        /// Notification.
        /// </summary>
        [System.ComponentModel.Description("desktop-noti")]
        Notification = 1,
    }

    /// <summary>
    /// UTM CAMPAIGN.
    /// </summary>
    public enum UTMcampaign
    {
        /// <summary>
        /// General.
        /// </summary>
        [System.ComponentModel.Description("general")]
        General = 0,

        /// <summary>
        /// Email add-on promotion.
        /// </summary>
        [System.ComponentModel.Description("email-addon-promo")]
        EmailAddonPromo = 1,
    }

    /// <summary>
    /// IUrlService.
    /// </summary>
    public interface IUrlService
    {
        /// <summary>
        /// Gets the Uri.
        /// </summary>
        /// <param name="host"> The host. </param>
        /// <param name="queryParams"> The parameters. </param>
        /// <returns>Uri.</returns>
        Uri GetUri(string host, object queryParams);

        /// <summary>
        /// Gets the Uri.
        /// </summary>
        /// <param name="host"> The host. </param>
        /// <param name="queryParams"> The parameters. </param>
        /// <param name="fragmentParams"> The parameters. </param>
        /// <returns> Uri.</returns>
        Uri GetUri(string host, IDictionary<string, string> queryParams, IDictionary<string, string> fragmentParams = null);

        /// <summary>
        /// Gets the Uri.
        /// </summary>
        /// <param name="host"> The host. </param>
        /// <param name="queryParams"> The parameters. </param>
        /// <param name="fragmentParams"> The fragment parameters. </param>
        /// <returns>Uri.</returns>
        Uri GetUri(string host, UTMparameters queryParams, IDictionary<string, string> fragmentParams = null);

        /// <summary>
        /// Gets the Uri.
        /// </summary>
        /// <param name="host"> The host. </param>
        /// <param name="source"> Designates which page the ad originates from.</param>
        /// <param name="fragmentParams"> The fragment parameters. </param>
        /// <returns>Uri.</returns>
        Uri GetUri(
            string host,
            UTMsource source,
            IDictionary<string, string> fragmentParams = null);

        /// <summary>
        /// Gets the Uri.
        /// </summary>
        /// <param name="host"> The host. </param>
        /// <param name="fragmentParams"> The fragment parameters. </param>
        /// <returns>Uri.</returns>
        Uri GetUri(string host, IDictionary<string, string> fragmentParams = null);
    }
}
