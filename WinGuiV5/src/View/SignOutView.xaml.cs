using System.Windows.Controls;

namespace WinGuiV5.View
{
    /// <summary>
    /// Sign-out dialog content (SignOutViewModel, shown in DialogWindow through its App.xaml template).
    /// </summary>
    public partial class SignOutView : UserControl
    {
        public SignOutView()
        {
            InitializeComponent();
        }
    }
}
