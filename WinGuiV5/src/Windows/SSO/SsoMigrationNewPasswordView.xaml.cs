/*
 * Code-behind with no logic of its own: the constructor only runs InitializeComponent, so
 * everything this UserControl shows and binds is declared in its XAML markup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.Controls;
using WinGuiV5.View;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.SSO
{
    /// <summary>
    /// Interaction logic for SsoMigrationNewPasswordView.xaml
    /// </summary>
    public partial class SsoMigrationNewPasswordView : UserControl
    {
        #region CTOR

        public SsoMigrationNewPasswordView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
