using System.Windows.Controls;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// View of SignLicenseBasedNotAvailableViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SignLicenseBasedNotAvailableView : UserControl
    {
        #region CTOR
        public SignLicenseBasedNotAvailableView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
