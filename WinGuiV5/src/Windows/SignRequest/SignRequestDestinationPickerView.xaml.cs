using System.Windows.Controls;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// View of SignRequestDestinationPickerViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SignRequestDestinationPickerView : UserControl
    {
        #region CTOR
        public SignRequestDestinationPickerView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
