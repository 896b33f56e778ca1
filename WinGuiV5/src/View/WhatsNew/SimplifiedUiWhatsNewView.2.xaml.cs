/*
 * Code-behind for a three-page what's-new dialog that scrolls two scroll viewers together to the
 * selected page. The next button and the three progress dots log a metric and then call
 * ScrollToPage, which keeps the view model's CurrentPage in step with the scroll offset. On the
 * last page, the button closes the dialog instead of advancing.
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
    /// <summary>
    /// Interaction logic for SimplifiedUiWhatsNewView.xaml
    /// </summary>
    public partial class SimplifiedUiWhatsNewView : UserControl
    {
        private SimplifiedUiWhatsNewViewModel Vm => (SimplifiedUiWhatsNewViewModel) DataContext;

        public SimplifiedUiWhatsNewView()
        {
            InitializeComponent();
        }
        
        public void ScrollToPage(int page)
        {
            // Pages run from 0 to 2. Any other value is ignored, and CurrentPage stays unchanged.
            if (page < 0 || page > 2)
            {
                return;
            }
            
            Vm.CurrentPage = page;
            
            // The offset is the page index times the constant 0x2BA, so page 0 scrolls back to
            // offset 0 and page 2 to twice the constant.
            var pixelsToScroll = 0x2BA * page;

            ScrollAnimationBehavior.AnimateScroll(ScrollViewer, pixelsToScroll);
            ScrollAnimationBehavior.AnimateScroll(TextScrollViewer, pixelsToScroll);
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            if (Vm.CurrentPage < 2 )
            {
                Vm.LogMetric("next");
                ScrollToPage(Vm.CurrentPage+1);
            }
            else
            {
                // On page 2, the button closes the last dialog with true instead of advancing.
                SimpleIoc.Default.GetInstance<IDialogService>().CloseLastDialog(true);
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
