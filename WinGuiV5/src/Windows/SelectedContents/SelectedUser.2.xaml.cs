using System.Windows;
using System.Windows.Controls;

namespace WinGuiV5.Windows.SelectedContents {
    /// <summary>
    /// Interaction logic for SelectedUser.xaml
    /// </summary>
    public partial class SelectedUser : UserControl {
        public SelectedUser() {
            // Only loads the XAML; this control has no handlers of its own.
            InitializeComponent();
        }
    }
}
