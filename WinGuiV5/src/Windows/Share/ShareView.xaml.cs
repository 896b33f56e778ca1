using System.Windows.Controls;

namespace WinGuiV5.Windows.Share
{
    /// <summary>
    /// View of ShareViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class ShareView : UserControl
    {
        #region CTOR
        public ShareView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
