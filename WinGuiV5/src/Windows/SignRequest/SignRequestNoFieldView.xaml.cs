using System.Windows.Controls;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// View of SignRequestNoFieldViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SignRequestNoFieldView : UserControl
    {
        #region CTOR
        public SignRequestNoFieldView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
