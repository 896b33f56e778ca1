/*
 * Plain user control whose constructor only loads its XAML markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace WinGuiV5.Windows.FileRequestLink
{
    public partial class ModifyFileRequestLinkTargetDialog : UserControl
    {  
        public ModifyFileRequestLinkTargetDialog()
        {
            InitializeComponent();
        }
    }
}
