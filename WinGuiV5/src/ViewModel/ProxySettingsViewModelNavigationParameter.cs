/*
 * Passes ProxySettingsData and an IsFromSettings flag to the proxy settings view model.
 */
using WinGuiV5.Utilities.Timed;

namespace WinGuiV5.ViewModel
{
    public class ProxySettingsViewModelNavigationParameter
    {
        public ProxySettingsData Settings { get; set; }
        public bool IsFromSettings { get; set; }
    }
}
