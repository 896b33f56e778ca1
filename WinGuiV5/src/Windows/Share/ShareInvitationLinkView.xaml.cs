using System.Windows.Controls;

namespace WinGuiV5.Windows.Share
{
    /// <summary>
    /// View of ShareInvitationLinkViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class ShareInvitationLinkView : UserControl
    {
        #region CTOR
        public ShareInvitationLinkView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
