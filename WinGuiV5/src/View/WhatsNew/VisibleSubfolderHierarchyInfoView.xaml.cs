using System.Windows.Controls;

namespace WinGuiV5.View.WhatsNew
{
    /// <summary>
    /// View of VisibleSubfolderHierarchyInfoViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class VisibleSubfolderHierarchyInfoView : UserControl
    {
        #region CTOR
        public VisibleSubfolderHierarchyInfoView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
