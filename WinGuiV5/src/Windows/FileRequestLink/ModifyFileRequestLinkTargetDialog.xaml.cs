/*
 * Code-behind for the control that modifies a file request link's target. It only loads its
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.ViewModel.FileRequestLink;
using GalaSoft.MvvmLight.Command;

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
