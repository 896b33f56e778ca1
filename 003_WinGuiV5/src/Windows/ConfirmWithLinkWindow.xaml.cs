using System.Windows;
using System.Windows.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for ConfirmWithLinkWindow.xaml
    /// </summary>
    public partial class ConfirmWithLinkWindow : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the control has no other code-behind logic.
        /// </summary>
        public ConfirmWithLinkWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when DataContext is not a ConfirmWithLinkViewModel.
        /// </summary>
        public ConfirmWithLinkViewModel VM => DataContext as ConfirmWithLinkViewModel;
    }
}
