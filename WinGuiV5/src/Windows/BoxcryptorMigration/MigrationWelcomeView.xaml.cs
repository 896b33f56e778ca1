using System.Windows.Controls;

namespace WinGuiV5.Windows.BoxcryptorMigration
{
    /// <summary>
    /// Boxcryptor migration dialog content (MigrationWelcomeViewModel, shown through its App.xaml template).
    /// </summary>
    public partial class MigrationWelcomeView : UserControl
    {
        public MigrationWelcomeView()
        {
            InitializeComponent();
        }
    }
}
