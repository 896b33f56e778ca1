using System.Windows;

namespace WinGuiV5.Windows.PdfAnnotation
{
    /// <summary>
    /// Transparent window over the main window that carries a new signing field while it is
    /// dragged from the field list onto a page.
    /// </summary>
    public partial class DialogOverlayNewElement : Window
    {
        public DialogOverlayNewElement()
        {
            InitializeComponent();
        }
    }
}
