/*
 * Code-behind that passes a left mouse button release on the view to the view model's
 * MessageClicked.
 */
using System.Windows;
using System.Windows.Input;
using WinGuiV5.Model.Commands;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View {
    public partial class EmailNotDeliveredView : ViewBase {
        public EmailNotDeliveredView() {
            InitializeComponent();
        }

        /// <summary>
        /// A null ViewModel is skipped by the null-conditional call, but a ViewModel of any other
        /// type makes the cast throw.
        /// </summary>
        private void UIElement_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            ((EmailNotDeliveredViewModel)ViewModel)?.MessageClicked();
        }
    }
}
