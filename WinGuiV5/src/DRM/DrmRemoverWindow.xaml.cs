/*
 * Code-behind for the dialog: once loaded it gives the view model its close routine, and it
 * handles Escape, the Cancel button and window dragging.
 */
using System.Windows;
using System.Windows.Input;

namespace WinGuiV5.DRM
{
    public partial class DrmRemoverWindow
    {

        public DrmRemoverWindow()
        {
            InitializeComponent();
            // Wiring waits for Loaded so that a DataContext assigned after construction is picked
            // up.
            Loaded += DrmRemoverWindow_Loaded;
        }

        private void DrmRemoverWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var drmVM = DataContext as DrmRemoverViewModel;
            // If the DataContext is not a DrmRemoverViewModel, CloseTheDialog stays unset.
            if (drmVM != null)
                drmVM.CloseTheDialog = close;
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
        }


        private void Hyperlink_Click_1(object sender, RoutedEventArgs e)
        {
        }

        private void Hyperlink_Click_2(object sender, RoutedEventArgs e)
        {
        }

        private void _this_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key as handled stops the Escape press from routing any further.
                e.Handled = true;
                close(false);
            }
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                try
                {
                    // WPF's DragMove throws InvalidOperationException when the left button is not
                    // pressed; that case is ignored.
                    DragMove();
                }
                catch (System.InvalidOperationException)
                {

                }
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            close(false);
        }

        /// <summary>
        /// The bool argument is ignored, so every caller closes the window the same way.
        /// </summary>
        private void close(bool p)
        {
            Close();
        }
    }
}
