using System.Windows.Controls;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// View of SignRequestSendLinkInEmailViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SignRequestSendLinkInEmailView : UserControl
    {
        #region CTOR
        public SignRequestSendLinkInEmailView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
