using System.Windows.Controls;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// View of SignRequestCreateSettingsViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SignRequestCreateSettingsView : UserControl
    {
        #region CTOR
        public SignRequestCreateSettingsView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
