using System.Windows.Controls;

namespace WinGuiV5.Windows.Share
{
    /// <summary>
    /// View of FolderStructureChangesViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class FolderStructureChangesView : UserControl
    {
        #region CTOR
        public FolderStructureChangesView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
