/*
 * Code-behind that only loads the control's XAML in its constructor, with no handlers or other
 * logic.
 */
using System.Windows.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View
{
    /// <summary>
    /// Interaction logic for PromoteReviewersForFileRequestView.xaml
    /// </summary>
    public partial class PromoteReviewersForFileRequestView : UserControl
    {
        public PromoteReviewersForFileRequestView()
        {
            InitializeComponent();
        }
    }
}
