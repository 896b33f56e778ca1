/*
 * Code-behind for a dialog view that, once loaded, moves keyboard focus to its main grid and
 * exposes its view model through VM.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for ConnectTresorDialog.xaml
    /// </summary>
    public partial class ConnectTresorDialog : UserControl
    {
        public ConnectTresorDialog()
        {
            InitializeComponent();
            Loaded += NewTresorDialog_Loaded;
        }

        /// <summary>
        /// A Grid is not focusable by default, so Focusable must be set before Focus() can succeed.
        /// </summary>
        private void NewTresorDialog_Loaded(object sender, RoutedEventArgs e)
        {
            MainGrid.Focusable = true;
            MainGrid.Focus();
        }

        public ConnectTresorViewModel VM => DataContext as ConnectTresorViewModel;
    }
}
