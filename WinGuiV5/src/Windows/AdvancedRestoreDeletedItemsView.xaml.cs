using System.Windows.Controls;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Restore deleted items of a date range (AdvancedRestoreDeletedItemsViewModel, shown in DialogWindow through its App.xaml template).
    /// </summary>
    public partial class AdvancedRestoreDeletedItemsView : UserControl
    {
        public AdvancedRestoreDeletedItemsView()
        {
            InitializeComponent();
        }
    }
}
