/*
 * Code-behind for the file request links list. A header click picks a sort column and direction,
 * swaps header styles to show an arrow, and passes the choice to the view model's SortingChanged.
 * Right-click opens a context menu for the selected link. Double-click shows pending files when
 * there are any; otherwise it opens the link in the cloud browser. Header resizes go through a
 * shared extension.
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

namespace WinGuiV5.Windows.FileRequestLink
{
    public partial class FileRequestLinksList
    {
        /// <summary>
        /// These are mutable public static fields rather than constants, so any code can change
        /// them at run time.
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

        private GridViewColumnHeader lastHeaderClicked = null;
        /// <summary>
        /// Defaults to Ascending and is read only when the same header is clicked twice in a row.
        /// </summary>
        private ListSortDirection lastDirection;

        public FileRequestLinksList()
        {
            InitializeComponent();
        }

        private void GridViewColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;

            FileRequestLinksViewModel vm;
            // The assignment inside the condition fetches the view model. A click off a header, a
            // DataContext of another type, or a header without a column does nothing and keeps the
            // sort state.
            if (headerClicked == null || (vm = this.DataContext as FileRequestLinksViewModel) == null || headerClicked.Column == null)
                return;

            ListSortDirection direction;
            // A new header starts Ascending and repeat clicks alternate, the same as in the
            // pending files list.
            if (headerClicked != lastHeaderClicked)
            {
                direction = ListSortDirection.Ascending;
            }
            else
            {
                direction = lastDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            }

            // The first reset gives the default column the non-resizable style, while later resets
            // give the previous column the resizable style.
            if (lastHeaderClicked == null)
            {
                DefaultSortingByColumn.HeaderContainerStyle = App.Current.Resources["ZenlavoGridViewNotResizableColumnHeaderStyle"] as Style;
            }
            else
            {
                lastHeaderClicked.Column.HeaderContainerStyle = App.Current.Resources["ZenlavoGridViewColumnHeaderStyle"] as Style;
            }

            string styleKey = direction == ListSortDirection.Ascending ? "ZenlavoGridViewColumnHeaderArrowUpStyle" : "ZenlavoGridViewColumnHeaderArrowDownStyle";
            headerClicked.Column.HeaderContainerStyle = App.Current.TryFindResource(styleKey) as Style;

            lastHeaderClicked = headerClicked;
            lastDirection = direction;

            // Maps from the header's Content text rather than Column.Header; a null Content would
            // throw here.
            vm.SortingChanged(GetSortBy(headerClicked.Content.ToString()), direction);
        }

        /// <summary>
        /// Unmatched text, such as a header with a new resource string, falls back to Title.
        /// </summary>
        private static FileRequestLinksColumns GetSortBy(string header)
        {
            if (header == Properties.Resources.FRL_ListHeaders_Name) return FileRequestLinksColumns.Title;
            if (header == Properties.Resources.FRL_ListHeaders_PendingFiles) return FileRequestLinksColumns.PendingFilesCount;
            if (header == Properties.Resources.FRL_ListHeaders_LastUpload) return FileRequestLinksColumns.LastUpload;
            if (header == Properties.Resources.LL_CreatedbyHeader) return FileRequestLinksColumns.Creator;
            if (header == Properties.Resources.Links_ExpiryHeader) return FileRequestLinksColumns.Expiration;
            if (header == Properties.Resources.FRL_ListHeaders_Destination) return FileRequestLinksColumns.Destination;
            return FileRequestLinksColumns.Title;
        }

        private void ListItem_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var vm = this.DataContext as FileRequestLinksViewModel;
            if (vm == null) return;

            // The menu is built for the view model's selected link rather than the clicked
            // element, so nothing opens when no link is selected.
            var selectedLink = vm.GetSelectedLink();
            if (selectedLink == null) return;

            var cm = SimpleIoc.Default
                                .GetInstance<FileRequestLinkContextMenuFactory>()
                                .GetContextMenu(selectedLink,
                                                FileRequestLinkContextMenuFactory.Usage.ListItem,
                                                MetricsSource.ContextMenuFileRequest);
            cm.IsOpen = true;
        }

        private void ListItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var vm = this.DataContext as FileRequestLinksViewModel;
            if (vm == null) return;

            var selectedLink = vm.GetSelectedLink();
            if (selectedLink == null) return;

            // A link with pending files opens its files view, and one without opens in the cloud
            // browser; null commands are skipped.
            if (selectedLink.HasPendingFiles)
            {
                selectedLink.ViewFilesCommand?.Execute(MetricsSource.DoubleClick);
            }
            else
            {
                selectedLink.OpenInCloudBrowserCommand?.Execute(MetricsSource.DoubleClick);
            }
        }

        private void HandleColumnResize(object sender, SizeChangedEventArgs e)
        {
            GridViewColumnHeader gridViewColumnHeader = sender as GridViewColumnHeader;
            if(gridViewColumnHeader == null) return;
            // Hands the size change to the shared HandleColumnResize extension on the header.
            gridViewColumnHeader.HandleColumnResize(e);
        }

    }
}
