using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace WinGuiV5.Windows.SSO
{
    /// <summary>
    /// Interaction logic for SsoDeactivationMainWindow.xaml
    /// </summary>
    public partial class SsoDeactivationMainWindow : UserControl
    {
        /// <summary>
        /// The markup hosts the current step; the constructor only runs InitializeComponent for the XAML.
        /// </summary>
        public SsoDeactivationMainWindow()
        {
            InitializeComponent();
        }
    }
}
