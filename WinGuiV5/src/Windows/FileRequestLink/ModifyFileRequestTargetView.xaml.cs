using System.Windows.Controls;

namespace WinGuiV5.Windows.FileRequestLink
{
    /// <summary>
    /// View of ModifyFileRequestTargetViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class ModifyFileRequestTargetView : UserControl
    {
        #region CTOR
        public ModifyFileRequestTargetView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
