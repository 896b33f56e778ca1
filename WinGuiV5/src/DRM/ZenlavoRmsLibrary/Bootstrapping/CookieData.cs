/*
 * Holds one key/value string pair, with no checking of either value.
 */
using WinGuiV5.Utilities;
using WinGuiV5.DRM.ZenlavoRmsLibrary.Logging;

namespace WinGuiV5.DRM.ZenlavoRmsLibrary.Bootstrapping
{
    public class CookieData
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
