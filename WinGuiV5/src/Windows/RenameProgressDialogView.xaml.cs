using System.Windows.Controls;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Rename progress dialog content (RenameProgressDialogViewModel, shown in DialogWindow through its App.xaml template).
    /// </summary>
    public partial class RenameProgressDialogView : UserControl
    {
        public RenameProgressDialogView()
        {
            InitializeComponent();
        }
    }
}
