using System.Windows.Controls;

namespace WinGuiV5.Windows.Share
{
    /// <summary>
    /// View of RemainingSubfoldersAfterDeleteViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class RemainingSubfoldersAfterDeleteView : UserControl
    {
        #region CTOR
        public RemainingSubfoldersAfterDeleteView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
