/*
 * List item for one file version. It exposes two command dependency properties for the parent to
 * bind. A mouse-up on its grid opens the grid's context menu, and that menu's item sends the
 * item's DataContext to DownloadCommand.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WinGuiV5.Windows.Parts
{
    /// <summary>
    /// Interaction logic for SingleFileVersionItem.xaml
    /// </summary>
    public partial class SingleFileVersionItem : UserControl
    {
        /// <summary>
        /// Both command properties default to null; the wrappers below call GetValue and SetValue
        /// with no change notification of their own.
        /// </summary>
        public static readonly DependencyProperty FileItemCommandProperty =
            DependencyProperty.Register("FileItemCommand", typeof(ICommand), typeof(SingleFileVersionItem), new PropertyMetadata(null));

        public static readonly DependencyProperty DownloadCommandProperty =
            DependencyProperty.Register("DownloadCommand", typeof(ICommand), typeof(SingleFileVersionItem), new PropertyMetadata(null));

        public SingleFileVersionItem()
        {
            InitializeComponent();
        }

        public ICommand FileItemCommand
        {
            get { return (ICommand)GetValue(FileItemCommandProperty); }
            set { SetValue(FileItemCommandProperty, value); }
        }

        public ICommand DownloadCommand
        {
            get { return (ICommand)GetValue(DownloadCommandProperty); }
            set { SetValue(DownloadCommandProperty, value); }
        }

        /// <summary>
        /// Opens the context menu on any mouse-button release, not only right-click.
        /// </summary>
        private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            (sender as Grid).ContextMenu.IsOpen = true;
            // Marking the event handled stops the mouse-up from bubbling to ancestor elements.
            e.Handled = true;
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Passes the version item's DataContext as the command parameter; nothing happens when
            // no command is bound.
            DownloadCommand?.Execute(DataContext);
        }
    }
}
