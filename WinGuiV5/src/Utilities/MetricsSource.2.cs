/*
 * Names eleven metric sources with explicit values zero through ten, so each member keeps its
 * number even if the list is reordered.
 */
namespace WinGuiV5.Utilities
{
    internal enum MetricsSource
    {
        ContextMenu = 0,
        ContextMenuCloudBrowser = 1,
        ContextMenuLinks = 2,
        DetailsButton = 3,
        DetailsMore = 4,
        Details = 5,
        ShellExtension = 6,
        Share = 7,
        NewLinkButton = 8,
        Outlook = 9,
        DropOnLinks = 10
    }
}
