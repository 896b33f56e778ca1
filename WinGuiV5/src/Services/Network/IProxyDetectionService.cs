namespace WinGuiV5.Services.Network
{
    using System.Linq;
    using System.Security;
    using System.Threading.Tasks;
    using Zenlavo.AsyncCore.ManagedWrapper;
    using Zenlavo.AsyncApi;
    using WinGuiV5.Utilities.Timed;

    /// <summary>
    /// Service to handle the proxy detection.
    /// </summary>
    public interface IProxyDetectionService
    {
        /// <summary>
        /// Checks proxy accessibility and if a response comes with status code OK, we set it as the used proxy.
        /// </summary>
        /// <returns>ProxySettingsData object.</returns>
        Task<ProxySettingsData> CheckProxyAccessibilityAsync();

        /// <summary>
        /// Gets the desired proxy from the proxy json.
        /// </summary>
        /// <param name="getOldIfPossible">Gets the old state, if it's safe to do that.</param>
        /// <returns>The desired Proxy.</returns>
        ProxySettingsData GetProxyFromSavedSettings(bool getOldIfPossible = false);

        /// <summary>
        /// Gets the proxySetting field from the saved proxy.json, and returns it as an enum object.
        /// </summary>
        /// <returns>The value from the file, as an enum.</returns>
        ProxySettingTypes GetSpecificModeSettingFromFile();

        /// <summary>
        /// Resets the fields to zero except useAuth and proxyMode, that are filled out from other places.
        /// </summary>
        void ResetSettingsToZero();

        /// <summary>
        /// Cleanups the saved proxy and sets the desired.
        /// </summary>
        /// <param name="setNone">Sets the settings to none after the reset.</param>
        Task ResetSavedAndSetProxyAsync(bool setNone = false);

        /// <summary>
        /// Sets the proxy to the service configuration.
        /// </summary>
        /// <param name="proxy">The proxy information.</param>
        /// <param name="useAuth">Whether authentication should be used or not.</param>
        /// <param name="saveAuth">Whether to save base64 auth settings or not.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <returns>The async task.</returns>
        Task SetProxyAsync(ProxySettingsData proxy, bool useAuth = false, bool saveAuth = false, string username = null, SecureString password = null);
    }
}
