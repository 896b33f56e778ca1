using System.Windows.Controls;

namespace WinGuiV5.Windows.BoxcryptorMigration
{
    /// <summary>
    /// Boxcryptor migration dialog content (MigrationViewModel, shown through its App.xaml template).
    /// </summary>
    public partial class MigrationView : UserControl
    {
        public MigrationView()
        {
            InitializeComponent();
        }
    }
}
