/*
 * Code-behind with no logic of its own: the constructor only runs InitializeComponent, so
 * everything this UserControl shows and binds is declared in its XAML markup.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.View;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.Share
{
    /// <summary>
    /// Interaction logic for ShareDomainInvitationMergeStatusDialog.xaml
    /// </summary>
    public partial class ShareDomainInvitationMergeStatusDialog : UserControl
    {
        #region CTOR

        public ShareDomainInvitationMergeStatusDialog()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
