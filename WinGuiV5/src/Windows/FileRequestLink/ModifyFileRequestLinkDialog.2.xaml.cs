/*
 * ViewBase dialog whose constructor only loads its XAML. Unlike the list window, it sets no model
 * and no sub-page flag.
 */
using System.Windows;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;
using WinGuiV5.View;
using WinGuiV5.ViewModel.FileRequestLink;

namespace WinGuiV5.Windows.FileRequestLink
{
    public partial class ModifyFileRequestLinkDialog : ViewBase
    {
        public ModifyFileRequestLinkDialog()
        {
            InitializeComponent();
        }
    }
}
