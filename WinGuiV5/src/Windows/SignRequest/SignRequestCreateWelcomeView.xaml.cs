using System.Windows.Controls;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// View of SignRequestCreateWelcomeViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SignRequestCreateWelcomeView : UserControl
    {
        #region CTOR
        public SignRequestCreateWelcomeView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
