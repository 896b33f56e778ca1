/*
 * Popup content control whose code-behind only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace WinGuiV5.Windows.Parts
{
    /// <summary>
    /// Interaction logic for TresorHoverPopup.xaml
    /// </summary>
    public partial class TresorHoverPopup : UserControl
    {
        public TresorHoverPopup()
        {
            InitializeComponent();
        }
    }
}
