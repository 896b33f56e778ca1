/*
 * Code-behind for the dialog that modifies a file request link. It derives from ViewBase and only
 * loads its markup.
 */
using WinGuiV5.View;
using WinGuiV5.ViewModel.FileRequestLink;

namespace WinGuiV5.Windows.FileRequestLink
{
    /// <summary>
    /// Interaction logic for ModifyFileRequestLinkDialog.xaml
    /// </summary>
    public partial class ModifyFileRequestLinkDialog : ViewBase
    {
        public ModifyFileRequestLinkDialog()
        {
            InitializeComponent();
        }
    }
}
