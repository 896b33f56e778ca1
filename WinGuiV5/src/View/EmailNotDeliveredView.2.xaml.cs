/*
 * Code-behind that forwards a mouse release on the message to the view-model's MessageClicked.
 */
using System.Windows.Input;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View
{
    /// <summary>
    /// Interaction logic for EmailNotDeliveredView.xaml
    /// </summary>
    public partial class EmailNotDeliveredView : ViewBase
    {
        public EmailNotDeliveredView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast throws on a view-model of another type, and the call is skipped when ViewModel
        /// is null.
        /// </summary>
        private void UIElement_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ((EmailNotDeliveredViewModel) ViewModel)?.MessageClicked();
        }
    }
}
