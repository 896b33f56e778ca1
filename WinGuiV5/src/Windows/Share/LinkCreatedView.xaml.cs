using System.Windows.Controls;

namespace WinGuiV5.Windows.Share
{
    /// <summary>
    /// View of LinkCreatedViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class LinkCreatedView : UserControl
    {
        #region CTOR
        public LinkCreatedView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
