using System.Windows.Controls;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// View of MoreInvitationInfoViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class MoreInvitationInfoView : UserControl
    {
        #region CTOR
        public MoreInvitationInfoView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
