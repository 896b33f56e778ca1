using System.Windows.Controls;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Ownership transfer question (TransferOwnershipDialogViewModel, shown in DialogWindow through its App.xaml template).
    /// </summary>
    public partial class TransferOwnershipDialogView : UserControl
    {
        public TransferOwnershipDialogView()
        {
            InitializeComponent();
        }
    }
}
