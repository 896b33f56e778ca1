using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace WinGuiV5.Windows.SSO
{
    /// <summary>
    /// Interaction logic for SsoMigrationMainWindow.xaml
    /// </summary>
    public partial class SsoMigrationMainWindow : UserControl
    {
        /// <summary>
        /// The constructor just loads the XAML, which hosts the current step.
        /// </summary>
        public SsoMigrationMainWindow()
        {
            InitializeComponent();
        }
    }
}
