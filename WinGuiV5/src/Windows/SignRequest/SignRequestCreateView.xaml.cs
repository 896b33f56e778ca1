using System.Windows.Controls;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// View of SignRequestCreateViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SignRequestCreateView : UserControl
    {
        #region CTOR
        public SignRequestCreateView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
