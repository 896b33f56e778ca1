/*
 * Code-behind for a file activity item: three menu items and a double-click on a parameter text
 * block each run a command on the DetailedFileActivityViewModel in DataContext. All four handlers
 * apply the same guard before acting.
 */
using WinGuiV5.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WinGuiV5.Windows.Parts
{
    /// <summary>
    /// Interaction logic for SingleFileItem.xaml
    /// </summary>
    public partial class SingleFileItem : UserControl
    {
        public SingleFileItem()
        {
            InitializeComponent();
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            var dc = DataContext as DetailedFileActivityViewModel;
            // Bails out when DataContext is not that view model or is flagged Unresolved; the next
            // line also excludes UnresolvedActivityViewModel by type, even if its flag is false.
            if (dc == null || dc.Unresolved) return;
            // Commands run with a null parameter and without a CanExecute check.
            if (!(dc is UnresolvedActivityViewModel))
                dc.OpenInExplorerCommand.Execute(null);
        }

        private void MenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            var dc = DataContext as DetailedFileActivityViewModel;
            if (dc == null || dc.Unresolved) return;
            if (!(dc is UnresolvedActivityViewModel))
                dc.OpenLocationCommand.Execute(null);
        }

        private void MenuItem_Click_2(object sender, RoutedEventArgs e)
        {
            var dc = DataContext as DetailedFileActivityViewModel;
            if (dc == null || dc.Unresolved) return;
            if (!(dc is UnresolvedActivityViewModel))
                dc.DownloadFileCommand.Execute(null);
        }

        /// <summary>
        /// A double-click does the same as MenuItem_Click_1 and opens the file's location.
        /// </summary>
        private void ParamTextBlock_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var dc = DataContext as DetailedFileActivityViewModel;
            if (dc == null || dc.Unresolved) return;
            if (!(dc is UnresolvedActivityViewModel))
                dc.OpenLocationCommand.Execute(null);
        }
    }
}
