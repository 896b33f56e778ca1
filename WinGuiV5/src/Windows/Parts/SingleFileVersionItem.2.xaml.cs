/*
 * List item for a file version that opens its context menu when the row is clicked and runs the
 * bound DownloadCommand with the item's DataContext as parameter.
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
        public static readonly DependencyProperty FileItemCommandProperty =
            DependencyProperty.Register("FileItemCommand", typeof(ICommand), typeof(SingleFileVersionItem), new PropertyMetadata(null));

        public ICommand FileItemCommand
        {
            get { return (ICommand)GetValue(FileItemCommandProperty); }
            set { SetValue(FileItemCommandProperty, value); }
        }

        public static readonly DependencyProperty DownloadCommandProperty =
            DependencyProperty.Register("DownloadCommand", typeof(ICommand), typeof(SingleFileVersionItem), new PropertyMetadata(null));

        public ICommand DownloadCommand
        {
            get { return (ICommand)GetValue(DownloadCommandProperty); }
            set { SetValue(DownloadCommandProperty, value); }
        }

        public SingleFileVersionItem()
        {
            InitializeComponent();
        }

        private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            (sender as Grid).ContextMenu.IsOpen = true;

            // Marking the event handled stops MouseUp from bubbling further up the element tree.
            e.Handled = true;
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when no DownloadCommand is bound.
            DownloadCommand?.Execute(DataContext);
        }
    }
}
