/*
 * Code-behind for a user control that only loads its XAML markup.
 */
namespace WinGuiV5.Windows.Components {
    public partial class CustomError : System.Windows.Controls.UserControl {
        public CustomError() {
            InitializeComponent();
        }
    }
}
