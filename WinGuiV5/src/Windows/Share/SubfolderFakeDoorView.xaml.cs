using System.Windows.Controls;

namespace WinGuiV5.Windows.Share
{
    /// <summary>
    /// View of SubfolderFakeDoorViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SubfolderFakeDoorView : UserControl
    {
        #region CTOR
        public SubfolderFakeDoorView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
