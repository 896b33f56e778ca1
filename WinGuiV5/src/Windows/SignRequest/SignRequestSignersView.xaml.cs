using System.Windows.Controls;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// View of SignRequestItemViewModel, opened through SignRequestSignersWrapper (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SignRequestSignersView : UserControl
    {
        #region CTOR
        public SignRequestSignersView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
