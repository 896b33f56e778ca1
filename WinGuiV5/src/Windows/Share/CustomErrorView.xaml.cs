using System.Windows.Controls;

namespace WinGuiV5.Windows.Share
{
    /// <summary>
    /// View of CustomErrorViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class CustomErrorView : UserControl
    {
        #region CTOR
        public CustomErrorView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
