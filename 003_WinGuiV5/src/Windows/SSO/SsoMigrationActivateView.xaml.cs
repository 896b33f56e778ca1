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
        /// Only loads the XAML, whose sole element is an empty MainGrid.
        /// </summary>
        public SsoMigrationActivateView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
