using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace WinGuiV5.Windows.SSO
{
    /// <summary>
    /// Interaction logic for SsoMigrationStepView.xaml
    /// </summary>
    public partial class SsoMigrationStepView : UserControl
    {
        #region CTOR

        /// <summary>
        /// Only loads the XAML markup; the MainGrid declared there shows the step's texts and buttons.
        /// </summary>
        public SsoMigrationStepView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
