/*
 * Code-behind with no logic of its own: the constructor only loads the XAML, so this UserControl's
 * content and bindings are defined entirely in the markup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.View;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.SSO
{
    /// <summary>
    /// Interaction logic for SsoMigrationSendCodeView.xaml
    /// </summary>
    public partial class SsoMigrationSendCodeView : UserControl
    {
        #region CTOR

        public SsoMigrationSendCodeView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
