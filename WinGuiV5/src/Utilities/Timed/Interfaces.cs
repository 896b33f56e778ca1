using System.Security;
using System.Threading.Tasks;

namespace WinGuiV5.Utilities.Timed
{
    //
    // Summary:
    //     Available options for proxy settings.
    public enum ProxySettingTypes
    {
        //
        // Summary:
        //     No proxy.
        None = 0,
        //
        // Summary:
        //     Proxy settings are autodetected.
        Autodetect = 1,
        //
        // Summary:
        //     Proxy is set manually, host and port are specified in the settings object.
        Manual = 2,
    }

    //
    // Summary:
    //     Specifies a proxy type.
    public enum ProxyType : byte
    {
        //
        // Summary:
        //     No proxy type.
        None = 0,
        //
        // Summary:
        //     HTTP
        Http = 1,
        //
        // Summary:
        //     SOCKS4
        Socks4 = 2,
        //
        // Summary:
        //     SOCKS4A
        Socks4a = 3,
        //
        // Summary:
        //     SOCKS5
        Socks5 = 4,
        //
        // Summary:
        //     SOCKS5H
        Socks5h = 5,
        //
        // Summary:
        //     The system's web proxy (found by autodetection); the core has no such type.
        WebProxy = 6,
    }

    //
    // Summary:
    //     The activity status of the current user.
    public enum UserStatus
    {
        //
        // Summary:
        //     The user is actively using the computer.
        Active = 0,
        //
        // Summary:
        //     The user is idle.
        Idle = 1,
        //
        // Summary:
        //     The user is away from the computer for longer than a threshold time.
        Away = 2,
    }
    /// <summary>
    /// Both methods return a Task, so callers await completion before relying on the new proxy
    /// state.
    /// </summary>
    public interface IProxyHandler
    {
        /// <summary>
        /// The method that will be called when the proxy should be reset asynchronously.
        /// </summary>
        /// <param name="setNone">Sets the setting to none if true, else tries to set to autodetect and falls back on manual if that was set originally.</param>
        Task ResetSavedAndSetProxy(bool setNone = false);

        /// <summary>
        /// Sets the given proxy settings.
        /// </summary>
        /// <param name="proxyData">The data to set the proxy with.</param>
        /// <param name="proxyAuthRequired">True if proxy requires authentication.</param>
        /// <param name="saveAuth">True if the proxy auth is to be saved.</param>
        /// <param name="username">The username to use.</param>
        /// <param name="password">The password to use.</param>
        Task SetProxy(ProxySettingsData proxyData, bool proxyAuthRequired = false, bool saveAuth = false, string username = null, SecureString password = null);
    }
}
