/*
 * Code-behind for a sub-page window that lists file request links. The constructor loads the
 * markup, marks the page as a sub-page and gives it a model of its own. A mouse event on the
 * empty-list view runs the view model's new-request command, and Ctrl+F expands the search box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Controls;
using WinGuiV5.Model.FileRequestLink;
using WinGuiV5.View;
using WinGuiV5.ViewModel.FileRequestLink;
using ViewBase = WinGuiV5.View.ViewBase;

namespace WinGuiV5.Windows.FileRequestLink
{
    public partial class FileRequestLinksWindow : ViewBase
    {
        public FileRequestLinksViewModel VM => DataContext as FileRequestLinksViewModel;

        bool linksWidthSet = false;

        double linksWidth = 50;
        Thickness linksMargin = new Thickness(19, 0, 30, 0);

        public FileRequestLinksWindow() : base()
        {
            InitializeComponent();

            IsSubPage = true;

            // Each window creates its own model instance.
            this.Model = new FileRequestLinksModel();
        }

        void EmptyView_CreateFileRequest(object sender, MouseButtonEventArgs e)
        {
            // Expects DataContext to be a FileRequestLinksViewModel: the ?. only skips a null
            // command, not a null VM.
            VM.NewFileRequestCommand?.Execute(null);
        }

        /// <summary>
        /// Only when the list view model is the DataContext. Any held Ctrl counts, so Ctrl+Shift+F
        /// also opens the search box.
        /// </summary>
        void FRLWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.DataContext is FileRequestLinksViewModel vm)
            {
                bool ctrlDown = (Keyboard.Modifiers & ModifierKeys.Control) != 0;

                // Keys other than F fall through untouched and e.Handled is never set, so the key
                // event keeps routing.
                switch (e.Key)
                {
                    case Key.F:
                        if (ctrlDown)
                        {
                            SearchBox.Expand();
                        }
                        break;
                }
            }
        }
    }
}
