/*
 * Pairs a file request id with a metrics source for navigation.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;

namespace WinGuiV5.Model.FileRequestLink
{
    public class ModifyFileRequestLinkNavigationParameters
    {
        public Id FileRequestId { get; set; }

        public MetricsSource MetricsSource { get; set; }
    }
}
