/*
 * Carries the id of the file request to modify and the metrics source of the navigation.
 */
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Model.FileRequestLink
{
    public class ModifyFileRequestLinkNavigationParameters
    {
        public Id FileRequestId { get; set; }
        public Utilities.MetricsSource MetricsSource { get; set; }
    }
}
