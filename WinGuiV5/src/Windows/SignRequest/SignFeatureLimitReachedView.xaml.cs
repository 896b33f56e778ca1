using System.Windows.Controls;

namespace WinGuiV5.Windows.SignRequest
{
    /// <summary>
    /// View of SignFeatureLimitReachedViewModel (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class SignFeatureLimitReachedView : UserControl
    {
        #region CTOR
        public SignFeatureLimitReachedView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
