/*
 * Code-behind for the pending-files dialog: it focuses itself on load so it receives key events,
 * and Escape asks the view model to close the dialog.
 */
using System.Windows;
using System.Windows.Input;
using WinGuiV5.ViewModel.FileRequestLink;

namespace WinGuiV5.Windows.FileRequestLink
{
    public partial class FileRequestLinkPendingFilesDialog
    {
        private FileRequestLinkPendingFilesViewModel ViewModel => (FileRequestLinkPendingFilesViewModel) DataContext;

        public FileRequestLinkPendingFilesDialog()
        {
            InitializeComponent();
        }

        private void This_OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Preview key-up still sees Escape when a child control has focus.
            if (e.Key == Key.Escape)
            {
                ViewModel.CloseDialog();
            }
        }

        private void This_OnLoaded(object sender, RoutedEventArgs e)
        {
            This.Focus();
        }
    }
}
