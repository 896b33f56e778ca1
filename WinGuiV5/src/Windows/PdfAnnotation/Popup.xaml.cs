using System.Windows.Controls;

namespace WinGuiV5.Windows.PdfAnnotation
{
    /// <summary>
    /// Small panel beside a checkbox field (ElementPlaceholder) that chooses whether the signer
    /// must tick it (RadioButtonRequired) or may leave it (RadioButtonOptional).
    /// </summary>
    public partial class Popup : UserControl
    {
        public Popup()
        {
            InitializeComponent();
        }
    }
}
