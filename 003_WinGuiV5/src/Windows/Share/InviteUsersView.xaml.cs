using System.Windows.Controls;

namespace WinGuiV5.Windows.Share
{
    /// <summary>
    /// View of InviteUsersViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class InviteUsersView : UserControl
    {
        #region CTOR
        public InviteUsersView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
