/*
 * Turns a live link access log item's enum fields and location strings into display text. GetOs
 * and GetClient map each listed enum value to a fixed name and any other value to "Other".
 * GetPlatform joins the two as "OS, client", and GetLocation joins city and country the same way.
 */
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    public static class LiveLinkAccessLogItemExtensions
    {
        public static string GetOs(this LiveLinkAccessLogItem item) =>
            item.Os switch
            {
                Platform.Types.OS.Unknown => "Unknown",
                Platform.Types.OS.Windows => "Windows",
                Platform.Types.OS.Linux   => "Linux",
                Platform.Types.OS.Android => "Android",
                Platform.Types.OS.Macos   => "macOS",
                Platform.Types.OS.Ios     => "iOS",
                _                         => "Other"
            };

        public static string GetClient(this LiveLinkAccessLogItem item) =>
            item.Client switch
            {
                LiveLinkAccessLogItem.Types.Client.Unknown => "Unknown",
                LiveLinkAccessLogItem.Types.Client.Chrome  => "Chrome",
                LiveLinkAccessLogItem.Types.Client.Firefox => "Firefox",
                LiveLinkAccessLogItem.Types.Client.Safari  => "Safari",
                LiveLinkAccessLogItem.Types.Client.Opera   => "Opera",
                LiveLinkAccessLogItem.Types.Client.Edge    => "Edge",
                LiveLinkAccessLogItem.Types.Client.Ie      => "IE",
                LiveLinkAccessLogItem.Types.Client.Zenlavo => "Zenlavo",
                _                                          => "Other"
            };

        /// <summary>
        /// A Windows item opened in Chrome gives "Windows, Chrome"; an unlisted OS value gives
        /// "Other, Chrome".
        /// </summary>
        public static string GetPlatform(this LiveLinkAccessLogItem item) => $"{item.GetOs()}, {item.GetClient()}";
        /// <summary>
        /// City and country are inserted as they are, so an empty city leaves just the comma, as in
        /// ", Germany".
        /// </summary>
        public static string GetLocation(this LiveLinkAccessLogItem item) => $"{item.City}, {item.Country}";
    }
}
