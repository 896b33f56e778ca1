using System.Windows.Controls;

namespace WinGuiV5.Windows.BoxcryptorMigration
{
    /// <summary>
    /// Boxcryptor migration dialog content (MigrationFinishViewModel, shown through its App.xaml template).
    /// </summary>
    public partial class MigrationFinishView : UserControl
    {
        public MigrationFinishView()
        {
            InitializeComponent();
        }
    }
}
