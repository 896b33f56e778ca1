/*
 * List item for a file activity that opens its context menu on a left click and forwards each menu
 * item to a command on the DetailedFileActivityViewModel in its DataContext. The click handler and
 * every menu handler apply the same guard: the view model must exist, must not report Unresolved,
 * and must not be an UnresolvedActivityViewModel, otherwise nothing happens. GetLinkCommand and
 * GetLinkVisible are bindable properties for the XAML; GetLinkVisible defaults to true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.Parts
{
    /// <summary>
    /// Interaction logic for SingleFileItem.xaml
    /// </summary>
    public partial class SingleFileItem : UserControl
    {
        public static readonly DependencyProperty GetLinkCommandProperty =
         DependencyProperty.Register("GetLinkCommand", typeof(ICommand), typeof(SingleFileItem), new PropertyMetadata(null));

        public ICommand GetLinkCommand
        {
            get { return (ICommand)GetValue(GetLinkCommandProperty); }
            set { SetValue(GetLinkCommandProperty, value); }
        }

        public static readonly DependencyProperty GetLinkVisibleProperty =
         DependencyProperty.Register("GetLinkVisible", typeof(bool), typeof(SingleFileItem), new PropertyMetadata(true));

        public bool GetLinkVisible
        {
            get { return (bool)GetValue(GetLinkVisibleProperty); }
            set { SetValue(GetLinkVisibleProperty, value); }
        }
        public SingleFileItem()
        {
            InitializeComponent();
        }

        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var grid = sender as Grid;
            // Only a Grid sender that has a ContextMenu attached opens a menu; any other sender
            // leaves the event unhandled.
            if (grid?.ContextMenu != null)
            {
                var fileActivVm = DataContext as DetailedFileActivityViewModel;
                if (fileActivVm != null && !fileActivVm.Unresolved)
                {
                    // Subclass instances are excluded even when Unresolved is false.
                    if (fileActivVm is UnresolvedActivityViewModel) return;
                    e.Handled = true;
                    // A ContextMenu sits outside the item's visual tree in WPF, so the view model
                    // is assigned directly before opening to make the menu's bindings see it.
                    grid.ContextMenu.DataContext = fileActivVm;
                    grid.ContextMenu.IsOpen = true;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Each menu handler repeats the guard so a click after the DataContext changed to an
        /// unresolved or missing item does nothing.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            var fileActivVm = DataContext as DetailedFileActivityViewModel;
            if (fileActivVm != null && !fileActivVm.Unresolved)
            {
                if (fileActivVm is UnresolvedActivityViewModel) return;
                // The command receives a null parameter; it works only from the view model's own
                // state.
                fileActivVm.OpenInExplorerCommand.Execute(null);
            }
        }

        private void MenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            var fileActivVm = DataContext as DetailedFileActivityViewModel;
            if (fileActivVm != null && !fileActivVm.Unresolved)
            {
                if (fileActivVm is UnresolvedActivityViewModel) return;
                fileActivVm.OpenLocationCommand.Execute(null);
            }
            

        }

        private void MenuItem_Click_2(object sender, RoutedEventArgs e)
        {
            var fileActivVm = DataContext as DetailedFileActivityViewModel;
            if (fileActivVm != null && !fileActivVm.Unresolved)
            {
                if (fileActivVm is UnresolvedActivityViewModel) return;
                fileActivVm.DownloadFileCommand.Execute(null);
            }

        }

        private void MenuItem_Click_3(object sender, RoutedEventArgs e)
        {
            var fileActivVm = DataContext as DetailedFileActivityViewModel;
            if (fileActivVm != null && !fileActivVm.Unresolved)
            {
                if (fileActivVm is UnresolvedActivityViewModel) return;
                fileActivVm.OpenWithDriveCommand.Execute(null);
            }

        }
    }
}
