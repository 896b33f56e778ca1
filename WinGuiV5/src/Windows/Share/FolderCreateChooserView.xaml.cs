using System.Windows.Controls;

namespace WinGuiV5.Windows.Share
{
    /// <summary>
    /// View of FolderCreateChooserViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class FolderCreateChooserView : UserControl
    {
        #region CTOR
        public FolderCreateChooserView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
