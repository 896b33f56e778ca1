using System.Windows.Controls;

namespace WinGuiV5.Windows.BoxcryptorMigration
{
    /// <summary>
    /// Boxcryptor migration dialog content (MigrationPickerViewModel, shown through its App.xaml template).
    /// </summary>
    public partial class MigrationPickerView : UserControl
    {
        public MigrationPickerView()
        {
            InitializeComponent();
        }
    }
}
