using System.Windows.Controls;

namespace WinGuiV5.View.AccessLogs
{
    /// <summary>
    /// Interaction logic for AccessLogsItemView.xaml
    /// </summary>
    public partial class AccessLogsItemView : UserControl
    {
        public AccessLogsItemView()
        {
            // Loads the XAML content; named elements cannot be used before this call.
            InitializeComponent();
        }
    }
}
