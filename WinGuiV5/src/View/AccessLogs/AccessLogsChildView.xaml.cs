/*
 * Code-behind for a user control that only loads its markup.
 */
using System.Windows.Controls;

namespace WinGuiV5.View.AccessLogs
{
    /// <summary>
    /// Interaction logic for AccessLogsChildView.xaml
    /// </summary>
    public partial class AccessLogsChildView : UserControl
    {
        
        public AccessLogsChildView()
        {
            // Builds the element tree declared in the paired XAML.
            InitializeComponent();
        }
      
    }
}
