using System.Windows.Controls;

namespace WinGuiV5.Windows.Share
{
    /// <summary>
    /// View of ShareFolderViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class ShareFolderView : UserControl
    {
        #region CTOR
        public ShareFolderView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
