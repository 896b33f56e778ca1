using System.Windows.Controls;

namespace WinGuiV5.Windows.Parts
{  
    /// <summary>
    /// Interaction logic for TresorAdHocSyncInfo.xaml
    /// </summary>
    public partial class TresorAdHocSyncInfo : UserControl
    {
        /// <summary>
        /// No code-behind logic; the view is defined by its XAML and DataContext.
        /// </summary>
        public TresorAdHocSyncInfo()
        {
            InitializeComponent();
        }
    } 
}
