using System.Windows.Controls;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for GlobalSyncStatus.xaml
    /// </summary>
    public partial class GlobalSyncStatus : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the status view is declared entirely in markup.
        /// </summary>
        public GlobalSyncStatus()
        {
            InitializeComponent();
        }
    }
}
