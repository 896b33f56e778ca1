/*
 * Code-behind for a three-page "what's new" dialog. Each page is 698 pixels wide, and the image
 * and text scroll viewers are animated together to the selected page. The next button moves
 * forward until the last page, where it closes the dialog; the three progress dots jump straight
 * to their page. Each move is logged as a metric.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;
using WinGuiV5.Utilities.AttachedBehaviors;
using WinGuiV5.ViewModel.WhatsNew;

namespace WinGuiV5.View.WhatsNew
{
    public partial class SimplifiedUiWhatsNewView : UserControl
    {
        private SimplifiedUiWhatsNewViewModel Vm => (SimplifiedUiWhatsNewViewModel)DataContext;

        public SimplifiedUiWhatsNewView()
        {
            InitializeComponent();
        }

        public void ScrollToPage(int page)
        {
            // Only pages 0 to 2 exist; any other value is ignored with no change.
            if (page < 0 || page > 2)
                return;

            Vm.CurrentPage = page;

            // Page 2 scrolls to 2 × 698 = 1396.
            var scrollToOffset = 698 * page;
            ScrollAnimationBehavior.AnimateScroll(ScrollViewer, scrollToOffset);
            ScrollAnimationBehavior.AnimateScroll(TextScrollViewer, scrollToOffset);
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            if (Vm.CurrentPage < 2)
            {
                Vm.LogMetric("next");

                ScrollToPage(Vm.CurrentPage + 1);
            }
            else
            {
                var dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
                // On the last page the button closes the topmost dialog with a true result instead
                // of advancing.
                dialogService.CloseLastDialog(true);
            }
        }

        private void FirstBubble_OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            Vm.LogMetric("progress_dot");

            ScrollToPage(0);
        }

        private void SecondBubble_OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            Vm.LogMetric("progress_dot");

            ScrollToPage(1);
        }

        private void ThirdBubble_OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            Vm.LogMetric("progress_dot");

            ScrollToPage(2);
        }
    }
}
