/*
 * Navigation payload wrapping proxy settings data and a flag telling whether navigation started
 * from settings.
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
