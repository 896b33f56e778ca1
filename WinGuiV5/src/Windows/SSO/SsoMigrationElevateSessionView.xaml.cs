/*
 * Code-behind with no logic of its own: the constructor loads the XAML, so this UserControl's
 * layout and bindings come entirely from the markup.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.Controls;
using WinGuiV5.View;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.SSO
{
    /// <summary>
    /// Interaction logic for SsoMigrationElevateSessionView.xaml
    /// </summary>
    public partial class SsoMigrationElevateSessionView : UserControl
    {
        #region CTOR

        public SsoMigrationElevateSessionView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
