using System.Windows.Controls;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// View of SignRequestCreateSummaryViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SignRequestCreateSummaryView : UserControl
    {
        #region CTOR
        public SignRequestCreateSummaryView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
