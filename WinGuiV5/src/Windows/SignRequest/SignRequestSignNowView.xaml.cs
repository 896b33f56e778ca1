using System.Windows.Controls;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// View of SignRequestSignNowViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SignRequestSignNowView : UserControl
    {
        #region CTOR
        public SignRequestSignNowView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
