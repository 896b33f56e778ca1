using System.Windows.Controls;

namespace WinGuiV5.View
{
    /// <summary>
    /// View of AddonCardViewModel as the details dialog its LearnMoreCommand opens (shown through its DataTemplate in App.xaml).
    /// </summary>
    public partial class AddonCardDetailsView : UserControl
    {
        #region CTOR
        public AddonCardDetailsView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
