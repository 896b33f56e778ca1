using System.Windows.Controls;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// View of SignRequestSourcePickerViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SignRequestSourcePickerView : UserControl
    {
        #region CTOR
        public SignRequestSourcePickerView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
