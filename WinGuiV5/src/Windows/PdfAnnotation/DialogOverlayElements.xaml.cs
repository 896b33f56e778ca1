using System.Windows;

namespace WinGuiV5.Windows.PdfAnnotation
{
    /// <summary>
    /// Transparent window over the PDF pages (DialogOverlayWebView) that holds the placed signing
    /// fields on CanvasOverlayElements and scrolls with the pages.
    /// </summary>
    public partial class DialogOverlayElements : Window
    {
        public DialogOverlayElements()
        {
            InitializeComponent();
        }
    }
}
