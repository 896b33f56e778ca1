using System.Windows.Controls;

namespace WinGuiV5.Windows.Share
{
    /// <summary>
    /// View of SubfolderMembersViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SubfolderMembersView : UserControl
    {
        #region CTOR
        public SubfolderMembersView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
