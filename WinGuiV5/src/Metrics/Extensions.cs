/*
 * Maps the metrics-layer MetricsSource enum onto the Source enum used by the JSON-serialized
 * metrics, such as the source field of the Delete operation.
 */
using WinGuiV5.Utilities;

namespace WinGuiV5.Metrics
{
    public static class Extensions
    {
        public static Source ConvertMetricsSource(this MetricsSource stat)
        {
            switch (stat)
            {
                // Most members map to a value with the same name. The exceptions are
                // ContextMenuCloudBrowser, which becomes CloudbrowserContextMenu, and Share, which
                // becomes ShareTresor.
                case MetricsSource.ContextMenu:
                    return Source.ContextMenu;

                case MetricsSource.ContextMenuLinks:
                    return Source.ContextMenuLinks;

                case MetricsSource.ContextMenuCloudBrowser:
                    return Source.CloudbrowserContextMenu;

                case MetricsSource.DetailsButton:
                    return Source.DetailsButton;

                case MetricsSource.DetailsMore:
                    return Source.DetailsMore;

                case MetricsSource.Details:
                    return Source.Details;

                case MetricsSource.ShellExtension:
                    return Source.ShellExtension;

                case MetricsSource.Share:
                    return Source.ShareTresor;

                case MetricsSource.NewLinkButton:
                    return Source.NewLinkButton;

                case MetricsSource.Outlook:
                    return Source.Outlook;

                case MetricsSource.DropOnLinks:
                    return Source.DropOnLinks;

                case MetricsSource.DropOnTresorList:
                    return Source.DropOnTresorList;

                // OutlookPlugin and Outlook both map to Source.Outlook, so the two cannot be told
                // apart after conversion.
                case MetricsSource.OutlookPlugin:
                    return Source.Outlook;

                case MetricsSource.LinkCreation:
                    return Source.LinkCreation;

                case MetricsSource.Shortcut:
                    return Source.Shortcut;
            }

            // Any member not listed above, or an undefined numeric value, falls through to Unset
            // instead of throwing.
            return Source.Unset;
        }
    }
}
