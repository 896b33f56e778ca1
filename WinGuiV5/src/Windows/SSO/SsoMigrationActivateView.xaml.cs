using System.Windows;
using System.Windows.Controls;

namespace WinGuiV5.Windows.SSO
{
    /// <summary>
    /// Interaction logic for SsoMigrationActivateView.xaml
    /// </summary>
    public partial class SsoMigrationActivateView : UserControl
    {
        #region CTOR

        /// <summary>
        /// Only loads the XAML, whose MainGrid shows the wait and its Cancel.
        /// </summary>
        public SsoMigrationActivateView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
