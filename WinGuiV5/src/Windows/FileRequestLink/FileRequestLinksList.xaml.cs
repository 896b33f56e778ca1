/*
 * Code-behind for the file-request links list. It turns column-header clicks into sort requests on
 * the FileRequestLinksViewModel, and turns right-clicks and double-clicks on an item into a
 * context menu or a command on the selected link. The sort state lives in two fields, the last
 * clicked header and its direction. Together they decide whether a click starts at ascending or
 * toggles, and which header's arrow style must be reset. Each handler returns quietly when the
 * DataContext is not the expected view model or when no link is selected.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.WpfExtensions;
using WinGuiV5.View.ContextMenuFactory;
using WinGuiV5.ViewModel.FileRequestLink;
using static WinGuiV5.Windows.FileRequestLink.FileRequestLinksList;
using static WinGuiV5.Windows.FileRequestLink.FileRequestLinksList.ConstFileRequest;
using Resources = WinGuiV5.Properties.Resources;

namespace WinGuiV5.Windows.FileRequestLink
{
    public partial class FileRequestLinksList : UserControl
    {
        /// <summary>
        /// These are public static fields rather than const, so any code can change these column
        /// widths at run time.
        /// </summary>
        public static class ConstFileRequest
        {
            public static int TitleColumnWidth = 150;
            public static int PendingFilesCountColumnWidth = 90;
            public static int UploadDateColumnWidth = 85;
            public static int ExpirationColumnWidth = 110;
            public static int CreatorColumnWidth = 80;
            public static int DestinationColumnWidth = 130;
        }

        /// <summary>
        /// Stays null until the first header click. While it is null, DefaultSortingByColumn still
        /// carries the initial sort style.
        /// </summary>
        private GridViewColumnHeader lastHeaderClicked;
        /// <summary>
        /// Only meaningful once lastHeaderClicked is set. Until then it holds Ascending, the enum's
        /// zero value.
        /// </summary>
        private ListSortDirection lastDirection;

        public FileRequestLinksList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Picks a sort direction, restyles the headers so only the clicked column shows an arrow,
        /// records the new state, and then asks the view model to re-sort.
        /// </summary>
        void GridViewColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            var headerClicked = e.OriginalSource as GridViewColumnHeader;
            // A header without a Column, such as the filler header past the last column, is
            // ignored. So is any click made while the DataContext is not the expected view model.
            if (headerClicked == null || !(this.DataContext is FileRequestLinksViewModel viewModel) || headerClicked.Column == null)
            {
                return;
            }

            ListSortDirection direction;

            // For example, clicking Name twice gives Ascending and then Descending, and clicking
            // Destination next restarts at Ascending.
            if (headerClicked != lastHeaderClicked)
            {
                direction = ListSortDirection.Ascending;
            }
            else
            {
                direction = lastDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            }

            // On the first click the default column's arrow is cleared; on later clicks the
            // previous header is reset. If the same header is clicked again, it is reset here and
            // then restyled just below.
            if (lastHeaderClicked == null)
            {
                DefaultSortingByColumn.HeaderContainerStyle = App.Current.Resources["ZenlavoGridViewNotResizableColumnHeaderStyle"] as Style;
            }
            else
            {
                lastHeaderClicked.Column.HeaderContainerStyle = App.Current.Resources["ZenlavoGridViewColumnHeaderStyle"] as Style;
            }

            string styleKey = direction == ListSortDirection.Ascending ? "ZenlavoGridViewColumnHeaderArrowUpStyle" : "ZenlavoGridViewColumnHeaderArrowDownStyle";
            // TryFindResource returns null for a missing key instead of throwing.
            headerClicked.Column.HeaderContainerStyle = App.Current.TryFindResource(styleKey) as Style;

            lastHeaderClicked = headerClicked;
            lastDirection = direction;

            // The header's displayed text is mapped back to a column, so it must match the
            // localized resource strings exactly.
            viewModel.SortingChanged(GetSortBy(headerClicked.Content.ToString()), direction);
        }

        /// <summary>
        /// Any text that matches none of the six localized header strings falls back to sorting by
        /// Title.
        /// </summary>
        static FileRequestLinksColumns GetSortBy(string header)
        {
            if (header == WinGuiV5.Properties.Resources.FRL_ListHeaders_Name)
            {
                return FileRequestLinksColumns.Title;
            }
            else if (header == WinGuiV5.Properties.Resources.FRL_ListHeaders_PendingFiles)
            {
                return FileRequestLinksColumns.PendingFilesCount;
            }
            else if (header == WinGuiV5.Properties.Resources.FRL_ListHeaders_LastUpload)
            {
                return FileRequestLinksColumns.LastUpload;
            }
            else if (header == WinGuiV5.Properties.Resources.LL_CreatedbyHeader)
            {
                return FileRequestLinksColumns.Creator;
            }
            else if (header == WinGuiV5.Properties.Resources.Links_ExpiryHeader)
            {
                return FileRequestLinksColumns.Expiration;
            }
            else if (header == WinGuiV5.Properties.Resources.FRL_ListHeaders_Destination)
            {
                return FileRequestLinksColumns.Destination;
            }
            return FileRequestLinksColumns.Title;
        }

        /// <summary>
        /// The menu is built for the view model's selected link, and the sender is ignored. Nothing
        /// opens when no link is selected.
        /// </summary>
        private void ListItem_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!(this.DataContext is FileRequestLinksViewModel frlViewModel))
            {
                return;
            }
            FileRequestLinkViewModel linkModel = frlViewModel.GetSelectedLink();
            if (linkModel == null)
            {
                return;
            }

            // The factory is resolved from the MvvmLight container on every right-click, so it
            // must already be registered there.
            var contextMenuFactory = SimpleIoc.Default.GetInstance<FileRequestLinkContextMenuFactory>();

            // Setting IsOpen shows the menu at once without assigning it to any control's
            // ContextMenu.
            ContextMenu contextMenu = contextMenuFactory.GetContextMenu(linkModel, FileRequestLinkContextMenuFactory.Usage.ListItem, MetricsSource.ContextMenuFileRequest);
            contextMenu.IsOpen = true;
        }

        void ListItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!(this.DataContext is FileRequestLinksViewModel frlViewModel))
            {
                return;
            }
            FileRequestLinkViewModel linkModel = frlViewModel.GetSelectedLink();
            if (linkModel == null)
            {
                return;
            }

            // A link with pending files opens its file view, and any other link opens in the cloud
            // browser. If the chosen command is null, the double-click does nothing.
            if (linkModel.HasPendingFiles)
            {
                linkModel.ViewFilesCommand?.Execute(MetricsSource.DoubleClick);
            }
            else
            {
                linkModel.OpenInCloudBrowserCommand?.Execute(MetricsSource.DoubleClick);
            }
        }

        /// <summary>
        /// Forwards header size changes to the shared HandleColumnResize extension and ignores
        /// senders that are not column headers.
        /// </summary>
        private void HandleColumnResize(object sender, SizeChangedEventArgs e)
        {
            var header = sender as GridViewColumnHeader;
            if (header == null)
            {
                return;
            }

            header.HandleColumnResize(e);
        }
    }
}
