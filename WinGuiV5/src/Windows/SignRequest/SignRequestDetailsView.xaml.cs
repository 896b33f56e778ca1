using System.Windows.Controls;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// View of SignRequestItemViewModel, opened through SignRequestDetailsWrapper (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SignRequestDetailsView : UserControl
    {
        #region CTOR
        public SignRequestDetailsView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
