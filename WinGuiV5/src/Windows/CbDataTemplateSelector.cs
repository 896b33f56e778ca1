/*
 * Picks one of eight DataTemplates for a cloud-browser item from two inputs: the global
 * list-or-icons setting and the item's runtime type. The setting is read again on each call, so
 * every template choice follows the mode in effect at that moment. Any template property left
 * unset makes the matching case return null.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    public class CbDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DirectoryListTemplate { get; set; }

        public DataTemplate DirectoryPlaceholderListTemplate { get; set; }

        public DataTemplate FileListTemplate { get; set; }

        public DataTemplate FilePlaceholderListTemplate { get; set; }

        public DataTemplate DirectoryIconsTemplate { get; set; }

        public DataTemplate DirectoryPlaceholderIconsTemplate { get; set; }

        public DataTemplate FileIconsTemplate { get; set; }

        public DataTemplate FilePlaceholderIconsTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A true CloudBrowserViewModeList means list mode; false means icons mode.
            ListViewMode viewMode = App.Current.Global.GlobalSpecificData.CloudBrowserViewModeList ? ListViewMode.List : ListViewMode.Icons;

            // Matching is by exact type. A subclass of FsDirectoryViewModel gets the directory
            // placeholder templates; a subclass of FsFileViewModel, or any other item, the file
            // placeholder templates.
            System.Type itemType = item.GetType();

            // The exact-type checks run before the is-check below, so FsDirectoryViewModel itself
            // gets the normal template and only its subclasses reach the placeholder branch.
            if (itemType == typeof(FsFileViewModel))
            {
                return viewMode == ListViewMode.List ? FileListTemplate : FileIconsTemplate;
            }
            else
            if (itemType == typeof(FsDirectoryViewModel))
            {
                return viewMode == ListViewMode.List ? DirectoryListTemplate : DirectoryIconsTemplate;
            }
            else
            if (item is FsDirectoryViewModel)
            {
                return viewMode == ListViewMode.List ? DirectoryPlaceholderListTemplate : DirectoryPlaceholderIconsTemplate;
            }
            else
            {
                // The comparison is written the other way round from the branches above but picks
                // the same way: icons mode gives FilePlaceholderIconsTemplate, and list mode gives
                // FilePlaceholderListTemplate.
                return viewMode != ListViewMode.List ? FilePlaceholderIconsTemplate : FilePlaceholderListTemplate;
            }
        }
    }
}
