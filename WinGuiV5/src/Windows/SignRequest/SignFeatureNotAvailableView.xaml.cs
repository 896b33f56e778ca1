using System.Windows.Controls;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// View of SignFeatureNotAvailableViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SignFeatureNotAvailableView : UserControl
    {
        #region CTOR
        public SignFeatureNotAvailableView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
