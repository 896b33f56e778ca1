/*
 * Code-behind of the stop-sync user control; it only loads its XAML and offers its data context
 * through VM.
 */
using System.Windows.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for StopSyncWindow.xaml
    /// </summary>
    public partial class StopSyncWindow : UserControl
    {
        /// <summary>
        /// Null while DataContext is unset or holds another type.
        /// </summary>
        internal StopSyncViewModel VM => DataContext as StopSyncViewModel;

        public StopSyncWindow()
        {
            InitializeComponent();
        }
    }
}
