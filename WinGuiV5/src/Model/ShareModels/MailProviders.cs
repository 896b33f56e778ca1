/*
 * Lists mail providers for sending links; each member's Description attribute holds a short
 * lowercase key.
 */
using System.ComponentModel;

namespace WinGuiV5.Model.ShareModels
{
    public enum MailProviders
    {
        [Description("default_app")]
        DefaultApp = 0,

        [Description("gmail")]
        Gmail = 1,

        [Description("owa")]
        OutlookWeb = 2,

        /// <summary>
        /// None carries the key paste rather than a provider name.
        /// </summary>
        [Description("paste")]
        None = 3
    }
}
