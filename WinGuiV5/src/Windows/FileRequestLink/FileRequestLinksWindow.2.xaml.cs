/*
 * Sub-page view for the list of file request links. On construction it marks itself a sub-page and
 * creates its model. It runs the view model's new-request command when the empty view is clicked,
 * and expands the search box on Ctrl+F.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Controls;
using WinGuiV5.Utilities;
using WinGuiV5.View;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.FileRequestLink;

namespace WinGuiV5.Windows.FileRequestLink
{
    public partial class FileRequestLinksWindow : ViewBase
    {
        public FileRequestLinksViewModel VM => DataContext as FileRequestLinksViewModel;

        private bool linksWidthSet = false;
        private double linksWidth = 50;
        private Thickness linksMargin = new Thickness(19, 0, 30, 0);

        public FileRequestLinksWindow()
        {
            InitializeComponent();
            IsSubPage = true;
            Model = new WinGuiV5.Model.FileRequestLink.FileRequestLinksModel();
        }

        private void EmptyView_CreateFileRequest(object sender, MouseButtonEventArgs e)
        {
            VM.NewFileRequestCommand?.Execute(null);
        }

        private void FRLWindow_KeyDown(object sender, KeyEventArgs e) {
            // Ignores keys until DataContext is a FileRequestLinksViewModel.
            if (!(DataContext is FileRequestLinksViewModel)) return;
            // A bitwise test, so Ctrl+F still counts while other modifiers such as Shift are also
            // held.
            var control = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
            switch (e.Key) {
                case Key.F:
                    if (control) SearchBox.Expand();
                    break;
            }
        }
    }
}
