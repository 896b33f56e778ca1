/*
 * Code-behind for the item details control, with no logic beyond loading its markup.
 */
using System.Windows.Controls;

namespace WinGuiV5.View.AccessLogs
{
    /// <summary>
    /// Interaction logic for AccessLogsItemDetailsView.xaml
    /// </summary>
    public partial class AccessLogsItemDetailsView : UserControl
    {
        public AccessLogsItemDetailsView()
        {
            // Creates the child elements declared in the paired XAML.
            InitializeComponent();
        }
    }
}
