/*
 * Code-behind for the pending-files list. It passes checkbox clicks to the view model's selection
 * logic and scrolls the first checked file into view once the view model reports that all items
 * have loaded. It also turns column header clicks into a sort column and direction on the view
 * model. The AllItemsLoaded subscription follows DataContext changes and is dropped after it first
 * fires. The last clicked header and its direction are kept in fields, so a repeat click on the
 * same header flips the direction.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.WpfExtensions;
using WinGuiV5.Services;
using WinGuiV5.View.ContextMenuFactory;
using WinGuiV5.ViewModel.FileRequestLink;

namespace WinGuiV5.Windows.FileRequestLink
{
    public partial class FileRequestLinkPendingFiles
    {
        /// <summary>
        /// This is a hard cast: it throws if DataContext holds another type and gives null when
        /// DataContext is null.
        /// </summary>
        private FileRequestLinkPendingFilesViewModel ViewModel => (FileRequestLinkPendingFilesViewModel) DataContext;

        /// <summary>
        /// Read only when the same header is clicked twice in a row, by which time it holds the
        /// direction last applied.
        /// </summary>
        private ListSortDirection lastDirection = ListSortDirection.Descending;
        /// <summary>
        /// Null until the first header click; while it is null, the header reset to the plain style
        /// is the DefaultSortingByColumn column.
        /// </summary>
        private GridViewColumnHeader lastHeaderClicked = null;

        public FileRequestLinkPendingFiles()
        {
            InitializeComponent();

            DataContextChanged += FileRequestLinkPendingFiles_DataContextChanged;
        }

        private void FileRequestLinkPendingFiles_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Moves the AllItemsLoaded handler from the old view model to the new one, so a
            // replaced view model no longer calls into this view; values of other types are
            // ignored.
            if (e.OldValue is FileRequestLinkPendingFilesViewModel oldModel)
            {
                oldModel.AllItemsLoaded -= ViewModel_AllItemsLoaded;
            }
            if (e.NewValue is FileRequestLinkPendingFilesViewModel newModel)
            {
                newModel.AllItemsLoaded += ViewModel_AllItemsLoaded;
            }
        }

        /// <summary>
        /// Walks the list's items in order and returns the first checked file, or null when the
        /// list is empty or nothing is checked.
        /// </summary>
        private FileRequestLinkPendingFileViewModel GetFirstCheckedItem()
        {
            foreach (var item in PendingFilesList.Items)
            {
                if (item is FileRequestLinkPendingFileViewModel viewModel && viewModel.IsChecked)
                {
                    return viewModel;
                }
            }
            return null;
        }

        private void ViewModel_AllItemsLoaded()
        {
            // Unsubscribes first, so the scroll happens once per subscription; a later DataContext
            // change subscribes the new view model again.
            ViewModel.AllItemsLoaded -= ViewModel_AllItemsLoaded;

            FileRequestLinkPendingFileViewModel vm = GetFirstCheckedItem();
            if (vm == null) return;

            PendingFilesList.ScrollIntoView(vm);
        }

        private void SelectAllFilesCheckBox_Clicked(object sender, RoutedEventArgs e)
        {
            if (!(sender is CheckBox checkBox)) return;
            // IsChecked is a bool?, so an indeterminate (null) state counts as false and clears
            // the selection.
            ViewModel.SetSelectAll(checkBox.IsChecked == true);
        }

        private void SelectFileCheckBox_Clicked(object sender, RoutedEventArgs e)
        {
            // Item clicks change no items here; the view model only recomputes its combined
            // selected state.
            ViewModel.UpdateAllSelectedState();
        }

        private void GridViewColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            // Clicks that did not start on a header, or on a header with no column (such as the
            // filler header), are ignored.
            if (!(e.OriginalSource is GridViewColumnHeader headerClicked)) return;
            if (headerClicked.Column == null) return;

            ListSortDirection direction;
            // A new header starts Ascending and repeat clicks toggle. For example, clicking Name
            // three times gives Ascending, Descending, Ascending.
            if (headerClicked != lastHeaderClicked)
            {
                direction = ListSortDirection.Ascending;
            }
            else
            {
                direction = lastDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            }

            // Resets the previously arrowed header to the plain style. Before any click, that is
            // the default sort column from markup, whose arrow would otherwise stay.
            if (lastHeaderClicked == null)
            {
                DefaultSortingByColumn.HeaderContainerStyle = App.Current.Resources["ZenlavoGridViewNotResizableColumnHeaderStyle"] as Style;
            }
            else
            {
                lastHeaderClicked.Column.HeaderContainerStyle = App.Current.Resources["ZenlavoGridViewNotResizableColumnHeaderStyle"] as Style;
            }

            // TryFindResource returns null for a missing key, which leaves the header with no
            // container style.
            string styleKey = direction == ListSortDirection.Ascending ? "ZenlavoGridViewNotResizableColumnHeaderArrowUpStyle" : "ZenlavoGridViewNotResizableColumnHeaderArrowDownStyle";
            headerClicked.Column.HeaderContainerStyle = App.Current.TryFindResource(styleKey) as Style;

            lastHeaderClicked = headerClicked;
            lastDirection = direction;

            // Header must be a string, or this cast throws; the localized text is mapped back to a
            // column before the view model re-sorts.
            ViewModel.SortingBy = GetSortBy((string)headerClicked.Column.Header);
            ViewModel.SortDirection = direction;

            ViewModel.UpdateSortDescriptions();
        }

        /// <summary>
        /// Compares the header with the same resource strings used as column titles; any unmatched
        /// header falls back to UploadDate.
        /// </summary>
        private static FileRequestLinkPendingFilesColumns GetSortBy(string header)
        {
            if (header == Properties.Resources.FRL_ListHeaders_Name) return FileRequestLinkPendingFilesColumns.FileName;
            if (header == Properties.Resources.FRL_PendingModal_UploaderListHeader) return FileRequestLinkPendingFilesColumns.Uploader;
            if (header == Properties.Resources.FRL_PendingModal_UploadDateListHeader) return FileRequestLinkPendingFilesColumns.UploadDate;
            if (header == Properties.Resources.CloudBrowser_Header_Size) return FileRequestLinkPendingFilesColumns.Size;
            return FileRequestLinkPendingFilesColumns.UploadDate;
        }

        private void UnverifiedWarningPopup_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            const string emailVerificationDocsUrl = "https://help.example/r/file-request";

            // Opens the help page with the App UTM source, then logs the click metric every time.
            CommonUtils.NavigateToWebsite(emailVerificationDocsUrl, UTMsource.App);

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FileRequestPendingFilesPopoverEmailVerificationPressed);
        }
    }
}
